// Does the game's part and no more: loads the mod's Defs, spawns each deposit on a cell of its own,
// mines it out (DestroyMode.Kill) and prints what it played and dropped there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using RimWorld;
using Verse;
using Verse.Sound;

int x = 0;
foreach (ThingDef def in ModLoader.LoadDefs(ModLoader.FindModFolder()).Where(def => def.building != null))
{
    IntVec3 cell = new IntVec3(x++, 0, 0);
    GenSpawn.Spawn(ThingMaker.MakeThing(def, null), cell).Destroy(DestroyMode.Kill);
    (SoundDef sound, IntVec3 soundCell) = SoundStarter.Played.Last();
    Thing drop = GenSpawn.World.SingleOrDefault(thing => thing.Position == cell);
    Console.WriteLine($"{def.defName} ({def.thingClass.FullName}): played {sound.defName} at {soundCell}, "
        + $"dropped {(drop == null ? "nothing" : $"{drop.stackCount} {drop.def.defName}")}");
}

/// <summary>Reads the mod folder as the game does: its ThingDefs, with thingClass found in the mod's assembly.</summary>
public static class ModLoader
{
    /// <summary>The nearest folder above this program that holds About/About.xml.</summary>
    public static string FindModFolder()
    {
        DirectoryInfo folder = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(folder.FullName, "About", "About.xml")))
        {
            folder = folder.Parent;
        }
        return folder.FullName;
    }

    public static List<ThingDef> LoadDefs(string modFolder)
    {
        Assembly mod = Assembly.LoadFrom(Path.Combine(modFolder, "Assemblies", "TheLitleMods.dll"));
        List<XElement> nodes = Directory.GetFiles(Path.Combine(modFolder, "Defs"), "*.xml", SearchOption.AllDirectories)
            .SelectMany(file => XDocument.Load(file).Root.Elements("ThingDef")).ToList();
        // Every def is made first, so that mineableThing can name a def further down.
        Dictionary<string, ThingDef> defs = nodes.ToDictionary(node => node.Element("defName").Value,
            node => new ThingDef { defName = node.Element("defName").Value });
        foreach (XElement node in nodes)
        {
            ThingDef def = defs[node.Element("defName").Value];
            def.stackLimit = (int?)node.Element("stackLimit") ?? def.stackLimit;
            if (node.Element("thingClass") is XElement thingClass)
            {
                def.thingClass = mod.GetType(thingClass.Value, true);
            }
            if (node.Element("building") is XElement building)
            {
                def.building = new BuildingProperties
                {
                    mineableThing = building.Element("mineableThing") is XElement thing ? defs[thing.Value] : null,
                    mineableDropChance = (float?)building.Element("mineableDropChance") ?? 0f,
                    soundMined = building.Element("soundMined") is XElement sound ? new SoundDef { defName = sound.Value } : null
                };
            }
        }
        return defs.Values.ToList();
    }
}
