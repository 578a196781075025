/*
 * Model that fills itself from a persistent object of type T or from defaults, and raises
 * PersistModelEvent with such an object.
 */
using System;

namespace Briletec.Persistence {
	public interface IPersistentModel<T> where T : PersistentObject {
		event Action<T> PersistModelEvent;
		void FillFromPO(T po);
		void FillWithDefaults();
	}
}
