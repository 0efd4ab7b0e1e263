/*
 * Base for one-shot stat pickups that fill the equipment interface without levels: Upgrade and
 * IncreaseLevel do nothing and CanUpgrade always returns false. Subclasses override OnPick to
 * apply their change.
 */
using Interfaces;
using UnityEngine;
using UnityEngine.Rendering;

public class StatBoostBase : MonoBehaviour, IEquipment
{
    /// <summary>
    /// Not serialized and never set here, so it keeps the enum's default value.
    /// </summary>
    private EnumNames.Equipment_Type equipmentType;
    [SerializeField]
    private Sprite EquipmentImage;
    [SerializeField]
    [TextArea]
    private string Discription;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public Sprite GetImage()
    {
        return EquipmentImage;
    }

    public EnumNames.Equipment_Type GetEquipmentType()
    {
        return equipmentType;
    }

    public virtual void OnPick()
    { }

    public string GetDiscription()
    {
        return Discription;
    }

    public void Upgrade()
    {
        return;
    }

    public void IncreaseLevel()
    {
        return;
    }

    public bool CanUpgrade()
    {
        return false;
    }
}
