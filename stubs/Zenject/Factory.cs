// Stand-in for Zenject's Factory<P1,P2,T> and IFactory<P1,P2,T> (Zenject), written for this project's callers.
namespace Zenject
{
    public interface IFactory<TParam1, TParam2, TValue>
    {
        TValue Create(TParam1 param1, TParam2 param2);
    }

    /// <summary>
    /// Factory bound with DiContainer.BindFactory; Create hands the call to the IFactory given by
    /// FromFactory.
    /// </summary>
    public class Factory<TParam1, TParam2, TValue> : IFactory<TParam1, TParam2, TValue>
    {
        internal IFactory<TParam1, TParam2, TValue> Provider;

        public TValue Create(TParam1 param1, TParam2 param2)
        {
            return Provider.Create(param1, param2);
        }
    }
}
