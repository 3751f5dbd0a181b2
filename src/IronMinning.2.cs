using RimWorld;
using System;
using UnityEngine;
using Verse;
using Verse.Sound;

namespace TheLitleMods
{
    public class IronMinning : Building
    {
        public override void Destroy(DestroyMode mode)
        {
            base.Destroy(mode);
            Thing thing;
            // Only a Kill destroy, the mined-out case, plays the sound and may drop.
            bool flag = mode != DestroyMode.Kill;
            if (!flag)
            {
                this.def.building.soundMined.PlayOneShot(this.Position);
                // The drop happens only when Rand.Value falls below mineableDropChance; a chance
                // of zero never drops.
                flag = (this.def.building.mineableThing == null || Rand.Value >= this.def.building.mineableDropChance);
                if (!flag)
                {
                    thing = ThingMaker.MakeThing(this.def.building.mineableThing, null);
                    flag = (thing.def.stackLimit != 1);
                    if (!flag)
                    {
                        thing.stackCount = 1;
                    }
                    else
                    {
                        // UnityEngine.Random.Range with ints excludes the upper bound, so a
                        // stackable drop is 15 to 49 units.
                        thing.stackCount = UnityEngine.Random.Range(15, 50);
                    }
                    GenSpawn.Spawn(thing, this.Position);
                }
            }
        }
    }
}
