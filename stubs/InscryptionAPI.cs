// Small working replacement for the game's modding API: the list of the game's own cards, and the
// look-up of a card by name.
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;

namespace InscryptionAPI.Card
{
    public static class CardManager
    {
        /// <summary>
        /// The game's own cards. The game fills it before the plugins load.
        /// </summary>
        public static List<CardInfo> BaseGameCards { get; } = new List<CardInfo>();
    }

    public static class CardExtensions
    {
        /// <summary>
        /// The first card whose name equals the given one exactly, case included, or null.
        /// </summary>
        public static CardInfo CardByName(this IEnumerable<CardInfo> cards, string name)
        {
            return cards.FirstOrDefault(card => card.name == name);
        }
    }
}
