// A plain stand-in for the game's assemblies (Verse, Verse.Sound, RimWorld), which can't be had here:
// only the members that the mod and its example call, with one world of spawned things and a record of sounds.
using System;
using System.Collections.Generic;

namespace Verse
{
    public enum DestroyMode
    {
        Vanish,
        Kill
    }

    public record struct IntVec3(int x, int y, int z);

    public class SoundDef
    {
        public string defName;
    }

    public class ThingDef
    {
        public string defName;
        public Type thingClass = typeof(Thing);
        public int stackLimit = 1;
        public RimWorld.BuildingProperties building;
    }

    public class Thing
    {
        public ThingDef def;
        public int stackCount = 1;

        public IntVec3 Position { get; set; }

        public virtual void Destroy(DestroyMode mode = DestroyMode.Vanish)
        {
            GenSpawn.World.Remove(this);
        }
    }

    public class Building : Thing
    {
    }

    public static class Rand
    {
        public static float Value => System.Random.Shared.NextSingle();
    }

    public static class ThingMaker
    {
        public static Thing MakeThing(ThingDef def, ThingDef stuff)
        {
            Thing thing = (Thing)Activator.CreateInstance(def.thingClass);
            thing.def = def;
            return thing;
        }
    }

    public static class GenSpawn
    {
        /// <summary>The one world: every thing spawned and not yet destroyed.</summary>
        public static readonly List<Thing> World = new List<Thing>();

        public static Thing Spawn(Thing thing, IntVec3 cell)
        {
            thing.Position = cell;
            World.Add(thing);
            return thing;
        }
    }
}

namespace Verse.Sound
{
    public static class SoundStarter
    {
        /// <summary>Every sound played, in order, with the cell it played on.</summary>
        public static readonly List<(SoundDef sound, IntVec3 cell)> Played = new List<(SoundDef sound, IntVec3 cell)>();

        public static void PlayOneShot(this SoundDef soundDef, IntVec3 cell)
        {
            Played.Add((soundDef, cell));
        }
    }
}

namespace RimWorld
{
    public class BuildingProperties
    {
        public Verse.SoundDef soundMined;
        public Verse.ThingDef mineableThing;
        public float mineableDropChance;
    }
}
