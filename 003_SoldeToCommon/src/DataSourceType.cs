/*
 * Source kinds 0 to 7; NONE aliases None, and the later members are numbered explicitly from 4.
 */
namespace SoldeTo.Common
{
    public enum DataSourceType
    {
        None,
        MatterSphere,
        MatterMasterMSSQL,
        MatterMasterMySql,
        NONE = None,
        MatterMasterSQL = 4,
        MatterMasterXML = 5,
        DbOnit = 6,
        Filemaker = 7
    }
}
