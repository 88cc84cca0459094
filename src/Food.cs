/*
 * Picks one of eleven food names at random, using the generator shared with Building, and loads
 * the matching sprite from the Foods resources folder.
 */
using UnityEngine;
using System;

public class Food {
    public static readonly string[] FOODS = {"FriedRice", "Laksa", "MeeGoreng", "NasiLemak", "PrawnMee", "WantonMee", "ChickenSatay", "ChickenBakKutTeh", "ABC", "IceKacang", "Buffet"};
    public string FoodType { get; private set; }
    public int Index { get; private set; }
    public Sprite FoodSprite {
        get { return Resources.Load<Sprite>("Foods/" + FoodType); }
    }
    
    public Food() {
        // Index is also the row or column into the Satisfaction table, so FOODS order must match
        // that table.
        Index = Building.rng.Next(0, FOODS.Length);
        FoodType = FOODS[Index];
    }
}
