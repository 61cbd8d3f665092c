/*
 * Shows the selected recipe's ingredients against what the backpack holds. Held is shared with
 * RecipesWindow for counting an item type.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RecipeDetails : MonoBehaviour
{
    public static RecipeDetails Instance;
    public CraftingRecipe recipe;
    public Text text;

    void Awake()
    {
        Instance = this;
    }

    public static int Held(ItemType type)
    {
        InventoryItem item;
        // A type with no backpack slot counts as 0.
        return InventoryBackpack.Instance.itemsDictionary.TryGetValue(type, out item) ? item.count : 0;
    }

    // Each ingredient as "held/needed".
    public void UpdateCount()
    {
        // With 2 Wood held, the Campfire recipe's first line reads "Wood 2/3".
        text.text = string.Join("\n", recipe.ingredients.Select(i => i.type + " " + Held(i.type) + "/" + i.count));
    }
}
