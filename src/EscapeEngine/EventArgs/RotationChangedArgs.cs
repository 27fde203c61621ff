/*
 * Carries new and old integer rotations as event data, set once in the constructor.
 */
namespace EscapeEngine.EventArgs
{
    public class RotationChangedArgs : System.EventArgs
    {
        public RotationChangedArgs(int newRotation, int oldRotation)
        {
            NewRotation = newRotation;
            OldRotation = oldRotation;
        }

        public int NewRotation { get; private set; }
        public int OldRotation { get; private set; }
    }
}
