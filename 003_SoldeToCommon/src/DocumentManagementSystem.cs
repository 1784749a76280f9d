/*
 * System choices 0 to 5, where 0 means none; two names alias existing values.
 */
namespace SoldeTo.Common
{
    public enum DocumentManagementSystem
    {
        None = 0,
        iManage = 1,
        NetDocuments = 2,
        OpenText = 3,
        ProLaw = 4,
        Worldox = 5,
        IManage = iManage,
        OpenTextEDocs = OpenText
    }
}
