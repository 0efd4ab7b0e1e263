/*
 * Defines equipment items by sprite, category and description, with Upgrade, IncreaseLevel and a
 * CanUpgrade check.
 */
using EnumNames;
using UnityEngine;

namespace Interfaces
{
    public interface IEquipment
    {
        public Sprite GetImage();
        public Equipment_Type GetEquipmentType();
        public string GetDiscription();

        public void Upgrade();
        public void IncreaseLevel();
        public bool CanUpgrade();
    }
}
