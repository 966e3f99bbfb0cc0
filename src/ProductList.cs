/*
 * Keeps the store product identifier strings for four in-app items as public constants, one per
 * purchasable item.
 */
using UnityEngine;

public class ProductList  {

    public const string CONTINUE_TICKET 					= "com.obveza.ios.dragonjewels.continueticket";
    public const string LIFE_POINT_5X 						= "com.obveza.ios.dragonjewels.lifepoint5x";
    public const string RAINBOW_3X 							= "com.obveza.ios.dragonjewels.rainbow3x";
    public const string SWORD_3X 							= "com.obveza.ios.dragonjewels.sword3x";
}
