/*
 * Wrapper contract with the same two members as IWordLXPlugIn, though not derived from it.
 */
namespace LordeTro.RemoteConnector
{
    public interface IWordLXPlugInWrapper
    {
        void SaveDataFile();

        string LoadDataFile();
    }
}
