// Stand-in for the Unity engine's UIBehaviour (UnityEngine.EventSystems), written for this project's callers.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Base of the UI components. Its messages are virtual so UI subclasses override them; the
    /// engine stand-in calls them like any MonoBehaviour message.
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}
