/*
 * Maps each DiamondType value to a fixed name string. The dictionary is built once in the static
 * constructor and read through GetNameByType, which logs and returns an empty string for any value
 * without an entry.
 */
using System.Collections.Generic;
public class DiamondDictionary
{
    /// <summary>
    /// Values are stored in a byte, so a new member must stay within 0–255. The numbers are not in
    /// shape order: diamondCircle_2 to _4 sit at 15–17, and bossHitWeapon_0 stands apart at 100.
    /// </summary>
    public enum DiamondType:byte
    {
        diamondCircle_0 = 0,
        diamondCircle_1 = 1,
        diamondPlygon_0 = 2,
        diamondPlygon_1 = 3,
        diamondTriangle_0 = 4,
        diamondTriangle_1 = 5,
        diamondHeart_0 = 6,
        diamondHeart_1 = 7,
        diamondStar_0 = 8,
        diamondStar_1 = 9,
        diamondUltimate_0 = 10,
        diamondUltimate_1 = 11,
        diamondUltimate_2 = 12,
        diamondUltimate_3 = 13,
        diamondUltimate_4 = 14,
        diamondCircle_2 = 15,
        diamondCircle_3 = 16,
        diamondCircle_4 = 17,
        diamondFruit_0 = 18,
        diamondFruit_1 = 19,
        diamondFruit_2 = 20,
        diamondFruit_3 = 21,
        diamondFruit_4 = 22,
        bossHitWeapon_0 = 100,
    };

    protected static Dictionary<DiamondType, string> TypeToNameDictionary;
    /// <summary>
    /// Dictionary.Add throws on a repeated key, so adding a type twice here would make the type
    /// initializer fail and every later use of the class throw.
    /// </summary>
    static DiamondDictionary()
    {
        Dictionary<DiamondType, string> dict = new Dictionary<DiamondType, string>();

        // Names count from 1 while enum suffixes count from 0, so diamondCircle_0 maps to
        // diamond_circle_1. Polygon types map to the four names, and ultimate types to the square
        // names.
        dict.Add(DiamondType.diamondCircle_0, "diamond_circle_1");
        dict.Add(DiamondType.diamondCircle_1, "diamond_circle_2");
        dict.Add(DiamondType.diamondCircle_2, "diamond_circle_3");
        dict.Add(DiamondType.diamondCircle_3, "diamond_circle_4");
        dict.Add(DiamondType.diamondCircle_4, "diamond_circle_5");

        dict.Add(DiamondType.diamondPlygon_0, "diamond_four_1");
        dict.Add(DiamondType.diamondPlygon_1, "diamond_four_2");
        dict.Add(DiamondType.diamondTriangle_0, "diamond_triangle_1");
        dict.Add(DiamondType.diamondTriangle_1, "diamond_triangle_2");
        dict.Add(DiamondType.diamondHeart_0, "diamond_heart_1");
        dict.Add(DiamondType.diamondHeart_1, "diamond_heart_2");
        dict.Add(DiamondType.diamondStar_0, "diamond_star_1");
        dict.Add(DiamondType.diamondStar_1, "diamond_star_2");
        dict.Add(DiamondType.diamondUltimate_0, "diamond_square_1");
        dict.Add(DiamondType.diamondUltimate_1, "diamond_square_2");
        dict.Add(DiamondType.diamondUltimate_2, "diamond_square_3");
        dict.Add(DiamondType.diamondUltimate_3, "diamond_square_4");
        dict.Add(DiamondType.diamondUltimate_4, "diamond_square_5");

        dict.Add(DiamondType.diamondFruit_0, "diamond_fruit_1");
        dict.Add(DiamondType.diamondFruit_1, "diamond_fruit_2");
        dict.Add(DiamondType.diamondFruit_2, "diamond_fruit_3");
        dict.Add(DiamondType.diamondFruit_3, "diamond_fruit_4");
        dict.Add(DiamondType.diamondFruit_4, "diamond_fruit_5");

        dict.Add(DiamondType.bossHitWeapon_0, "diamond_circle_boss_hit_weapon_1");
        TypeToNameDictionary = dict;
    }

    public static string GetNameByType(DiamondType type)
    {
        // Every declared DiamondType member has an entry, so this branch is missed only by numbers
        // cast to the enum that it does not define, such as (DiamondType)50.
        if (TypeToNameDictionary.ContainsKey(type))
        {
            return TypeToNameDictionary[type];
        }else
        {
            Logger.Error("Can't Find "+type.ToString());
            return string.Empty;
        }
    }
}
