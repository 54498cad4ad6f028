/*
 * Declares four boolean flags. Singleton can only be read, while Blocking, Pause and Done can also
 * be set.
 */
namespace DevelopmentLibraryServices
{
    public interface IPreemtive
    {
        bool Blocking
        {
            get;
            set;
        }

        bool Singleton
        {
            get;
        }

        bool Pause
        {
            get;
            set;
        }

        bool Done
        {
            get;
            set;
        }
    }
}
