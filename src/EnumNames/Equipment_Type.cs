/*
 * Lists the categories that IEquipment.GetEquipmentType returns.
 */
namespace EnumNames
{
    public enum Equipment_Type
    {
        StatBoost,
        Weapon,
        Assessory,
        Invaild
    }
}
