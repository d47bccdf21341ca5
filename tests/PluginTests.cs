/*
 * Each test runs in a fresh temp directory that the constructor makes current, so the plugin's
 * relative settings path lands there, and Dispose removes it. Start rebuilds the shared static
 * card list, then sends Awake to a new Plugin. A test's first Start writes the default settings
 * file, and a later Start in the same test reads back any edits made in between.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using VanillaMassacere;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the plugin as the start does: fills the base-game cards, creates the plugin and sends it
    /// Awake, in a working directory of its own, where the settings file is written.
    /// </summary>
    public class PluginTests : IDisposable
    {
        /// <summary>
        /// Order matters: the asserts compare sequences, so an untouched card must still list
        /// GBCPlayable first.
        /// </summary>
        private static readonly CardMetaCategory[] Both = { CardMetaCategory.GBCPlayable, CardMetaCategory.ChoiceNode };
        /// <summary>
        /// Relative, so it resolves inside the current test's temp directory; it must match the
        /// file the base class names after the plugin's GUID.
        /// </summary>
        private readonly string settingsFile = Path.Combine("BepInEx", "config", "examplemodder.inscryption.massacere.cfg");
        private readonly string previousDirectory = Directory.GetCurrentDirectory();
        private readonly string directory = Directory.CreateTempSubdirectory().FullName;

        public PluginTests()
        {
            Directory.SetCurrentDirectory(directory);
        }

        public void Dispose()
        {
            // Restored before deleting, so the directory being removed is no longer the working
            // directory.
            Directory.SetCurrentDirectory(previousDirectory);
            Directory.Delete(directory, true);
        }

        /// <summary>
        /// Clearing first matters because the list is static and outlives each test. Arrays are
        /// copied into new lists, so the plugin's edits never change Both. A null array stays a
        /// null list, and a repeated name makes ToDictionary throw.
        /// </summary>
        private static Dictionary<string, CardInfo> Start(params (string name, CardMetaCategory[] categories)[] cards)
        {
            CardManager.BaseGameCards.Clear();
            foreach ((string name, CardMetaCategory[] categories) in cards)
            {
                CardManager.BaseGameCards.Add(new CardInfo { name = name, metaCategories = categories == null ? null : new List<CardMetaCategory>(categories) });
            }
            // Unlike Program, only Awake is sent.
            typeof(Plugin).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new Plugin(), null);
            return CardManager.BaseGameCards.ToDictionary(card => card.name);
        }

        [Fact]
        public void FirstStartLogsTakesGbcOffEachFactionAndWritesTheSettings()
        {
            StringWriter log = new StringWriter();
            TextWriter console = Console.Out;
            // The logger writes through Console, so redirecting Console.Out captures the load
            // message; the finally block restores it even if Start throws.
            Console.SetOut(log);
            Dictionary<string, CardInfo> cards;
            try
            {
                cards = Start(("Wolf", Both), ("Zombie", Both), ("Steambot", Both), ("MoxRuby", Both), ("Opossum", Both));
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Contains("Loaded VanillaMassacere!", log.ToString());
            foreach (string name in new[] { "Wolf", "Zombie", "Steambot", "MoxRuby" })
            {
                Assert.Equal(new[] { CardMetaCategory.ChoiceNode }, cards[name].metaCategories);
            }
            Assert.Equal(Both, cards["Opossum"].metaCategories);
            string settings = File.ReadAllText(settingsFile);
            Assert.StartsWith("[General]", settings);
            foreach (string faction in new[] { "Nature", "Undead", "Tech", "Wizard" })
            {
                Assert.Contains($"vanilla {faction} cards are removed", settings);
                Assert.Contains($"Remove_{faction}_Cards = True", settings);
            }
        }

        [Fact]
        public void SettingTurnedOffInTheFileKeepsThatFactionsCards()
        {
            Start();
            // Lower-case "false" still reads as off, because the bool converter ignores case.
            File.WriteAllText(settingsFile, File.ReadAllText(settingsFile).Replace("Remove_Undead_Cards = True", "Remove_Undead_Cards = false").Replace("Remove_Nature_Cards = True", "Remove_Nature_Cards = false"));

            Dictionary<string, CardInfo> cards = Start(("Steambot", Both), ("Zombie", Both), ("FieldMouse", Both));

            Assert.Equal(Both, cards["Zombie"].metaCategories);
            Assert.Equal(Both, cards["FieldMouse"].metaCategories);
            // Steambot loses GBCPlayable, since its faction's setting was left on.
            Assert.Equal(new[] { CardMetaCategory.ChoiceNode }, cards["Steambot"].metaCategories);
        }

        [Fact]
        public void MissingCardsListsAndCategoriesArePassedOver()
        {
            // A null list stays null, and Skeleton, lacking GBCPlayable, comes back unchanged.
            Dictionary<string, CardInfo> cards = Start(("Wolf", null), ("Mummy", Both), ("Skeleton", new[] { CardMetaCategory.ChoiceNode }));

            Assert.Null(cards["Wolf"].metaCategories);
            Assert.Equal(new[] { CardMetaCategory.ChoiceNode }, cards["Mummy"].metaCategories);
            Assert.Equal(new[] { CardMetaCategory.ChoiceNode }, cards["Skeleton"].metaCategories);
        }
    }
}
