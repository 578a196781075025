/*
 * Reel hit outcome: miss, medium or full.
 */
namespace Briletec {
	public enum ReelHitResult { MISS, MEDIUM, FULL }
}
