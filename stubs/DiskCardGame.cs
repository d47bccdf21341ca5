// Stand-in for the game: a card with its name and meta categories, and two of those categories.
using System.Collections.Generic;

namespace DiskCardGame
{
    public enum CardMetaCategory
    {
        ChoiceNode,
        GBCPlayable,
    }

    public class CardInfo
    {
        public string name;
        public List<CardMetaCategory> metaCategories;
    }
}
