/*
 * Contract pairing SaveDataFile, which returns nothing, with LoadDataFile, which returns a string.
 */
namespace LordeTro.RemoteConnector
{
    public interface IWordLXPlugIn
    {
        void SaveDataFile();

        string LoadDataFile();
    }
}
