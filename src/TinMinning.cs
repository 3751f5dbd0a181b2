/*
 * Run after the base destroy, Kill mode plays the mined sound and, if the drop roll passes, spawns
 * the mineable item at the building's position. Other modes end there.
 */
using RimWorld;
using System;
using Verse;
using Verse.Sound;
using UnityEngine;

namespace TheLitleMods
{
    public class TinMinning : Building
    {
        public override void Destroy(DestroyMode mode = DestroyMode.Vanish)
        {
            base.Destroy(mode);

            if (mode != DestroyMode.Kill)
            {
                return;
            }

            this.def.building.soundMined.PlayOneShot(base.Position);

            if (this.def.building.mineableThing != null && Rand.Value < this.def.building.mineableDropChance)
            {
                Thing thing = ThingMaker.MakeThing(this.def.building.mineableThing, null);

                // Items that cannot stack get a count of 1. Others get 10 to 49, since Range
                // excludes 50.
                if (thing.def.stackLimit == 1)
                {
                    thing.stackCount = 1;
                } else
                {
                    thing.stackCount = UnityEngine.Random.Range(10, 50);
                }

                GenSpawn.Spawn(thing, base.Position);
            }
        }
    }
}
