/*
 * Fires tears in a rotating ring around the player. Each attack spawns one pooled Tear
 * SpawnDistFromPlayer units from the player along the current angle, then advances that angle by
 * AngleChange for the next shot. The Tear receives both the unit direction and the angle in
 * degrees. Upgrade sets each level's modifiers on Path and applies them.
 */
using UnityEngine;

public class ATT_MeatCry : Base_Attack
{
        [SerializeField] private float SpawnDistFromPlayer = 1.5f;
        [SerializeField] private float AngleChange;

        /// <summary>
        /// In degrees and kept in [0, 360) by the reset in SpawnProjectile. It persists between
        /// attacks, which is what makes successive shots sweep round the player.
        /// </summary>
        private float angle = 0;

        protected override void AttackEffect()
        {
                base.AttackEffect();
                // A fire rate of exactly 0.5 is replaced by 0.25 on every attack; any other value,
                // including values reached through upgrades, is left as it is.
                if(Current_FireRate == 0.5f)
                {
                        Current_FireRate = 0.25f;
                }
                SpawnProjectile();
        }

        void SpawnProjectile()
        {
                Vector2 playerPos = LevelManager.Instance.GetPlayer().transform.position;

                float angleRad = angle * Mathf.PI / 180f;
                float x = Mathf.Cos(angleRad);
                float y = Mathf.Sin(angleRad);

                Vector2 dir = new Vector2(x,y);

                Vector2 dirByDist = dir * SpawnDistFromPlayer;

                Vector2 spawnPos = playerPos + dirByDist;

                PoolManager.Get(Attack_Prefab).GetComponent<Tear>().Init(Current_Damage, Current_AttackDuraration, Current_Scale, spawnPos, dir, angle);

                angle += AngleChange;

                // The wrap sets the angle to 0 instead of subtracting 360, so any overshoot is
                // dropped. Example: AngleChange 45 cycles through 0, 45, ... 315, and then 360
                // resets to 0; AngleChange 50 goes 300, 350, then 400 resets to 0. With
                // AngleChange 0, every tear fires along 0 degrees.
                if(angle >= 360)
                {
                        angle = 0;
                }
        }

        public override void Upgrade()
        {
                switch (Current_Level)
                {
                        case 1:
                                Path.SetModifiers(0.25f, Vector2.zero, 0.1f);
                                ApplyUpgrades();
                                break;

                        case 2:
                                Path.SetModifiers(0.1f, new Vector2(0.25f, 0.25f), 0.1f);
                                ApplyUpgrades();
                                break;

                        case 3:
                                Path.SetModifiers(0.1f, new Vector2(0.3f, 0.3f), 0.25f);
                                ApplyUpgrades();
                                break;

                        case 4:
                                Path.SetModifiers(0.3f, Vector2.zero, 0.1f);
                                ApplyUpgrades();
                                break;

                        case 5:
                                Path.SetModifiers(0.5f, new Vector2(0.3f, 0.3f), 0.5f);
                                ApplyUpgrades();
                                break;

                }
                base.Upgrade();
        }
}
