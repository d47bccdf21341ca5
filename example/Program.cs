// The start: does the part of the game and the mod loader that the plugin needs. Each argument is a
// base-game card, "Name=Category,Category", or a bare "Name" for a card with no category list.
using System;
using System.Linq;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using VanillaMassacere;

foreach (string arg in args)
{
    string[] parts = arg.Split('=', 2);
    CardManager.BaseGameCards.Add(new CardInfo
    {
        name = parts[0],
        metaCategories = parts.Length < 2 ? null : parts[1].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(Enum.Parse<CardMetaCategory>).ToList(),
    });
}

// The engine sends Awake, then Start; both are private to the plugin.
Plugin plugin = new Plugin();
foreach (string message in new[] { "Awake", "Start" })
{
    typeof(Plugin).GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, null);
}

foreach (CardInfo card in CardManager.BaseGameCards)
{
    Console.WriteLine($"{card.name}: {(card.metaCategories == null ? "(no category list)" : string.Join(",", card.metaCategories))}");
}
