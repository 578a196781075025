/*
 * Receiver of touch callbacks for press, release and tap.
 */
namespace Briletec {
    public interface ITouchableObject {
        void OnTouchDown();
        void OnTouchUp();
        void OnTouchTap();
    };
}
