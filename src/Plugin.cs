/*
 * Runs as a BepInEx plugin for Inscryption that, at startup, removes the GBCPlayable meta category
 * from named vanilla cards sorted into four groups. Awake applies Harmony patches, binds four
 * on/off settings through HandleConfig, and then, for each setting that is on, looks up each named
 * card in the API's base-game card collection and removes the category from that card's
 * metaCategories. The settings live in static fields, so HandleConfig has to run before any of
 * them is read. Cards that cannot be found are skipped without error. The edits happen once per
 * load, so a changed setting only takes effect at the next launch.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using System.Collections.Generic;
using UnityEngine;
using DiskCardGame;

using InscryptionAPI.Card;

namespace VanillaMassacere
{
    /// <summary>
    /// BepInEx reads the GUID, name and version from these constants. The GUID also names this
    /// plugin's config file, so changing it starts a fresh file with every setting back at its
    /// default.
    /// </summary>
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    [BepInDependency("cyantist.inscryption.api")]
    public class Plugin : BaseUnityPlugin
    {
        private const string PluginGuid = "examplemodder.inscryption.massacere";
        /// <summary>
        /// Besides the attribute, PluginName is used only in the startup log message in Awake.
        /// </summary>
        private const string PluginName = "VanillaMassacere";
        private const string PluginVersion = "1.0.0.0";

        /// <summary>
        /// HandleConfig sets these fields and Awake reads them once. Each stays null until
        /// Config.Bind has run, so reading Value before that would throw. Other code can read them
        /// because they are public static, but changing one later does not redo or undo the card
        /// edits.
        /// </summary>
        public static ConfigEntry<bool> configRemoveBeasts;
        public static ConfigEntry<bool> configRemoveUndead;
        public static ConfigEntry<bool> configRemoveTech;
        public static ConfigEntry<bool> configRemoveWizard;

        /// <summary>
        /// Unity calls Awake once when the plugin object is created. The steps run in order:
        /// patches, then settings, then card edits for each enabled group. Each group is checked on
        /// its own, so any mix of the four settings works.
        /// </summary>
        void Awake()
        {
            Logger.LogInfo($"Loaded {PluginName}!");
            // The string passed to Harmony is the ID these patches are registered under. PatchAll
            // scans this assembly for classes marked with Harmony patch attributes and applies
            // them.
            Harmony harmony = new Harmony("examplemodder.massacere.harmonypatcher");
            harmony.PatchAll();
            // This call must come before the checks below, which read Value from the static config
            // fields and would hit null otherwise.
            HandleConfig();

            // This is the Nature group. Every setting defaults to true, so with an untouched
            // config file all four groups are removed.
            if (configRemoveBeasts.Value)
            {
                // The pattern used on every line works like this. CardByName looks up the named
                // card in BaseGameCards. The ?. operators turn a null result or a null category
                // list into a no-op instead of an exception. Remove then takes out the first
                // GBCPlayable entry, or returns false and changes nothing if there is none, so
                // running a line a second time has no further effect. A name that does not match
                // any card is skipped without a warning.
                CardExtensions.CardByName(CardManager.BaseGameCards, "Salmon")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Wolf")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Hrokkall")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "MantisGod")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "MoleMan")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Mole")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Ouroboros")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Urayuli")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Grizzly")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Bullfrog")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Cat")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Elk")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "ElkCub")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "SquirrelBall")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Stoat")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Warren")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "FieldMouse")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Hawk")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "WolfCub")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Raven")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Bloodhound")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
            }

            // This is the Undead group, controlled by Remove_Undead_Cards. It uses the same
            // lookup-and-remove pattern as the Nature group.
            if (configRemoveUndead.Value)
            {
                // The groups only ever remove entries and none adds GBCPlayable back. A card
                // affected here stays affected whatever the other settings are.
                CardExtensions.CardByName(CardManager.BaseGameCards, "Bonepile")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "TombRobber")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Necromancer")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Mummy")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Banshee")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Bonehound")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "CoinLeft")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "CoinRight")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "DeadHand")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "DeadPets")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Draugr")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Skeleton")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "FrankNStein")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Gravedigger")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Family")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "GhostShip")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "HeadlessHorseman")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Sarcophagus")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Mummy")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Revenant")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "SkeletonMage")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Zombie")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
            }

            // This is the Tech group, controlled by Remove_Tech_Cards, with the same pattern as
            // above.
            if (configRemoveTech.Value)
            {
                CardExtensions.CardByName(CardManager.BaseGameCards, "PlasmaGunner")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "AboveCurve")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "EnergyConduit")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "TechMoxTriple")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "BombMaiden")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Shutterbug")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "LeapBot")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "NullConduit")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "SentryBot")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "MineCart")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "AttackConduit")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "BatteryBot")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Bombbot")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "MeatBot")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Automaton")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "FactoryConduit")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "EnergyRoller")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Insectodrone")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Thickbot")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "BoltHound")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "CloserBot")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "Steambot")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
            }

            // This is the Wizard group, controlled by Remove_Wizard_Cards. Besides the other
            // names, it covers the Mox cards listed here.
            if (configRemoveWizard.Value)
            {
                CardExtensions.CardByName(CardManager.BaseGameCards, "BlueMage")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "FlyingMage")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "ForceMage")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "GemFiend")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "GreenMage")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "JuniorSage")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "MageKnight")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "MarrowMage")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "MasterBleene")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "MasterGoranj")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "MasterOrlu")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "MoxDualBG")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "MoxEmerald")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "MoxDualGO")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "MoxDualOB")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "MoxRuby")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "MoxSapphire")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "MuscleMage")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "OrangeMage")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "PracticeMage")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
                CardExtensions.CardByName(CardManager.BaseGameCards, "StimMage")?.metaCategories?.Remove(CardMetaCategory.GBCPlayable);
            }
        }

        /// <summary>
        /// Binds the four settings under the section General, each defaulting to true. Bind returns
        /// the value saved in the config file if the key already exists. Otherwise it writes the
        /// default along with its description. The key strings are what the file stores, so
        /// renaming one leaves the user's saved choice unread and sends that group back to the
        /// default of true.
        /// </summary>
        private void HandleConfig()
        {
            // The field must be assigned here because Awake reads configRemoveBeasts.Value right
            // after this method returns. The key says Nature while the field says Beasts; both
            // refer to the same group.
            configRemoveBeasts = Config.Bind("General",
                                             "Remove_Nature_Cards",
                                             true,
                                             "Makes it so if enabled, vanilla Nature cards are removed from GBC cardpacks.");

            configRemoveUndead = Config.Bind("General",
                                             "Remove_Undead_Cards",
                                             true,
                                             "Makes it so if enabled, vanilla Undead cards are removed from GBC cardpacks.");

            configRemoveTech = Config.Bind("General",
                                             "Remove_Tech_Cards",
                                             true,
                                             "Makes it so if enabled, vanilla Tech cards are removed from GBC cardpacks.");

            configRemoveWizard = Config.Bind("General",
                                             "Remove_Wizard_Cards",
                                             true,
                                             "Makes it so if enabled, vanilla Wizard cards are removed from GBC cardpacks.");

        }

        /// <summary>
        /// This method is empty. Unity would call it once after Awake and before the first frame,
        /// so anything placed here would run after the card edits are already done.
        /// </summary>
        private void Start()
        {

        }
    }
}
