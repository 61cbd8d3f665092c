/*
 * A recipe: the item type it makes and the ingredients it takes.
 */
using System.Collections.Generic;

public class CraftingRecipe
{
    public ItemType result;
    public List<CraftingIngredient> ingredients;
}
