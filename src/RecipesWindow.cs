/*
 * Keeps the three recipes and, after each UpdateAvailability, the subset the backpack can pay for;
 * Awake sets Instance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RecipesWindow : MonoBehaviour
{
    public static RecipesWindow Instance;
    /// <summary>
    /// Campfire takes 3 Wood and 2 Stone, Axe 1 Wood and 1 Flint, and BTorch 1 Wood and 1 Oil. The
    /// list is filled when the component is made, before Awake runs.
    /// </summary>
    public List<CraftingRecipe> recipes = new List<CraftingRecipe>
    {
        new CraftingRecipe { result = ItemType.Campfire, ingredients = new List<CraftingIngredient> { new CraftingIngredient { type = ItemType.Wood, count = 3 }, new CraftingIngredient { type = ItemType.Stone, count = 2 } } },
        new CraftingRecipe { result = ItemType.Axe, ingredients = new List<CraftingIngredient> { new CraftingIngredient { type = ItemType.Wood, count = 1 }, new CraftingIngredient { type = ItemType.Flint, count = 1 } } },
        new CraftingRecipe { result = ItemType.BTorch, ingredients = new List<CraftingIngredient> { new CraftingIngredient { type = ItemType.Wood, count = 1 }, new CraftingIngredient { type = ItemType.Oil, count = 1 } } }
    };
    // The recipes that the backpack can pay for; their craft buttons are the ones that work.
    public List<CraftingRecipe> availableRecipes = new List<CraftingRecipe>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// availableRecipes matches the backpack only as of the last call here.
    /// </summary>
    public void UpdateAvailability()
    {
        // A recipe passes when every ingredient is held in at least its count, so with 3 Wood and
        // 1 Stone, Campfire fails on Stone (1 < 2). Recipes are checked one by one, so Wood needed
        // by several of them is not added up.
        availableRecipes = recipes.Where(r => r.ingredients.All(i => RecipeDetails.Held(i.type) >= i.count)).ToList();
    }
}
