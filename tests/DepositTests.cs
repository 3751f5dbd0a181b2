using System;
using RimWorld;
using TheLitleMods;
using Verse;
using Verse.Sound;
using Xunit;

// The stand-in's world and sound record are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TheLitleMods.Tests
{
    public class DepositTests
    {
        private static readonly IntVec3 Cell = new IntVec3(3, 0, 7);
        private static readonly SoundDef Sound = new SoundDef { defName = "Mined" };

        public DepositTests()
        {
            GenSpawn.World.Clear();
            SoundStarter.Played.Clear();
        }

        /// <summary>Spawns a deposit of the given class on Cell and destroys it in the given mode.</summary>
        private static void Destroy(Type deposit, DestroyMode mode, ThingDef ore, float dropChance)
        {
            ThingDef def = new ThingDef
            {
                defName = deposit.Name,
                thingClass = deposit,
                building = new BuildingProperties { soundMined = Sound, mineableThing = ore, mineableDropChance = dropChance }
            };
            GenSpawn.Spawn(ThingMaker.MakeThing(def, null), Cell).Destroy(mode);
        }

        private static ThingDef Ore(int stackLimit)
        {
            return new ThingDef { defName = "Ore", stackLimit = stackLimit };
        }

        [Theory]
        [InlineData(typeof(CopperMinning))]
        [InlineData(typeof(IronMinning))]
        [InlineData(typeof(LeadMinning))]
        [InlineData(typeof(TinMinning))]
        public void VanishPlaysNothingAndDropsNothing(Type deposit)
        {
            Destroy(deposit, DestroyMode.Vanish, Ore(75), 1f);

            Assert.Empty(SoundStarter.Played);
            Assert.Empty(GenSpawn.World);
        }

        [Theory]
        [InlineData(typeof(CopperMinning), false)]
        [InlineData(typeof(IronMinning), false)]
        [InlineData(typeof(LeadMinning), false)]
        [InlineData(typeof(TinMinning), false)]
        [InlineData(typeof(CopperMinning), true)]
        [InlineData(typeof(IronMinning), true)]
        [InlineData(typeof(LeadMinning), true)]
        [InlineData(typeof(TinMinning), true)]
        public void KillPlaysTheSoundOnItsCellAndDropsNothingWithoutOreOrChance(Type deposit, bool withOre)
        {
            Destroy(deposit, DestroyMode.Kill, withOre ? Ore(75) : null, withOre ? 0f : 1f);

            Assert.Equal((Sound, Cell), Assert.Single(SoundStarter.Played));
            Assert.Empty(GenSpawn.World);
        }

        [Theory]
        [InlineData(typeof(CopperMinning))]
        [InlineData(typeof(IronMinning))]
        [InlineData(typeof(LeadMinning))]
        [InlineData(typeof(TinMinning))]
        public void AnOreThatDoesNotStackDropsOne(Type deposit)
        {
            ThingDef ore = Ore(1);

            Destroy(deposit, DestroyMode.Kill, ore, 1f);

            Thing drop = Assert.Single(GenSpawn.World);
            Assert.Same(ore, drop.def);
            Assert.Equal(Cell, drop.Position);
            Assert.Equal(1, drop.stackCount);
        }
    }
}
