// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum DataType
    {
        Integer = 0,
        Decimal = 1,
        Date = 2,
        Text = 3,
        /// <summary>
        /// A list of acceptable values that an administrator sets for the Project Custom Field.
        /// </summary>
        List = 4,
        Boolean = 5,
        User = 7,
        UnitOfMeasure = 100,
        DateTime = Date,
        DateAndTime = Date,
        String = Text,
        ListItem = List,
        ListOfChoices = List,
        UnitOf = UnitOfMeasure,
        UserRelationship = 6,
    }
}
