/*
 * Carries new and old grid positions as event data, both fixed at construction and read-only
 * outside.
 */
namespace EscapeEngine.EventArgs
{
    public class PositionChangedArgs : System.EventArgs
    {
        public PositionChangedArgs(Math.Vector2i newPosition, Math.Vector2i oldPosition)
        {
            NewPosition = newPosition;
            OldPosition = oldPosition;
        }

        public Math.Vector2i NewPosition { get; private set; }
        public Math.Vector2i OldPosition { get; private set; }
    }
}
