/*
 * Special event kinds with fixed values 100 and 101, exposed by ISpecialEventVO.EventType.
 */
namespace Briletec {
	public enum SpecialEventType {
		PrimeTime = 100,
		ArtifactEvent = 101,
	}
}
