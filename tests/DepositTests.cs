/*
 * Tests that each deposit class, once spawned and destroyed, plays its mined sound and drops ore
 * only when killed. All tests share GenSpawn.World and SoundStarter.Played, which is why parallel
 * runs are turned off and the constructor empties both lists. Destroy builds a def in code with a
 * chosen ore and drop chance, and Mine spawns it on Cell and destroys it. The last theory instead
 * loads the mod's own defs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RimWorld;
using Verse;
using Verse.Sound;
using Xunit;

// The stand-in's world and sound record are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TheLitleMods.Tests
{
    public class DepositTests
    {
        /// <summary>
        /// A cell away from the origin, so a drop left at the default position (0, 0, 0) fails the
        /// position check.
        /// </summary>
        private static readonly IntVec3 Cell = new IntVec3(3, 0, 7);
        private static readonly SoundDef Sound = new SoundDef { defName = "Mined" };

        public static readonly TheoryData<Type> Deposits = new TheoryData<Type>
        {
            typeof(CopperMinning), typeof(IronMinning), typeof(LeadMinning), typeof(TinMinning)
        };

        /// <summary>
        /// xUnit makes a new instance for each test, so this runs before every test. Without it,
        /// sounds and drops from earlier tests would break Assert.Empty and Assert.Single.
        /// </summary>
        public DepositTests()
        {
            GenSpawn.World.Clear();
            SoundStarter.Played.Clear();
        }

        /// <summary>Spawns a deposit of the given class on Cell and destroys it in the given mode.</summary>
        private static void Destroy(Type deposit, DestroyMode mode, ThingDef ore, float dropChance)
        {
            Mine(new ThingDef
            {
                defName = deposit.Name,
                thingClass = deposit,
                building = new BuildingProperties { soundMined = Sound, mineableThing = ore, mineableDropChance = dropChance }
            }, mode);
        }

        private static void Mine(ThingDef def, DestroyMode mode)
        {
            GenSpawn.Spawn(ThingMaker.MakeThing(def, null), Cell).Destroy(mode);
        }

        private static ThingDef Ore(int stackLimit)
        {
            return new ThingDef { defName = "Ore", stackLimit = stackLimit };
        }

        [Theory]
        [MemberData(nameof(Deposits))]
        public void VanishPlaysNothingAndDropsNothing(Type deposit)
        {
            Destroy(deposit, DestroyMode.Vanish, Ore(75), 1f);

            Assert.Empty(SoundStarter.Played);
            Assert.Empty(GenSpawn.World);
        }

        [Theory]
        [MemberData(nameof(Deposits))]
        public void KillPlaysTheSoundOnItsCellAndDropsNothingWithoutOreOrChance(Type deposit)
        {
            // The first call has no ore and the second has a zero chance. Both must still play the
            // sound, so two entries are expected and nothing stays in World.
            Destroy(deposit, DestroyMode.Kill, null, 1f);
            Destroy(deposit, DestroyMode.Kill, Ore(75), 0f);

            Assert.Equal(new[] { (Sound, Cell), (Sound, Cell) }, SoundStarter.Played);
            Assert.Empty(GenSpawn.World);
        }

        [Theory]
        [MemberData(nameof(Deposits))]
        public void AnOreThatDoesNotStackDropsOne(Type deposit)
        {
            // Kept in a variable so Assert.Same can check that the drop uses this very def
            // instance.
            ThingDef ore = Ore(1);

            Destroy(deposit, DestroyMode.Kill, ore, 1f);

            Thing drop = Assert.Single(GenSpawn.World);
            Assert.Same(ore, drop.def);
            Assert.Equal(Cell, drop.Position);
            Assert.Equal(1, drop.stackCount);
        }

        [Theory]
        [InlineData("MineableCopper", "Copper", 10, 49)]
        [InlineData("MineableIron", "Iron", 15, 49)]
        [InlineData("MineableLead", "Lead", 10, 49)]
        [InlineData("MineableTin", "Tin", 10, 49)]
        public void AModDepositMinedOutDropsItsOwnOreOnItsCell(string deposit, string ore, int least, int most)
        {
            // Single throws if no loaded def has this defName.
            ThingDef def = ModLoader.LoadDefs(ModLoader.FindModFolder()).Single(thingDef => thingDef.defName == deposit);
            List<int> stacks = new List<int>();

            // A thousand mines all but surely reach both ends of the range, so a wrong bound shows.
            for (int i = 0; i < 1000; i++)
            {
                // Cleared on each pass so Assert.Single sees only this pass's drop.
                GenSpawn.World.Clear();
                Mine(def, DestroyMode.Kill);
                Thing drop = Assert.Single(GenSpawn.World);
                Assert.Equal((ore, Cell), (drop.def.defName, drop.Position));
                stacks.Add(drop.stackCount);
            }

            // For Iron, the counts from 1000 mines must run from exactly 15 up to 49.
            Assert.Equal((least, most), (stacks.Min(), stacks.Max()));
        }
    }
}
