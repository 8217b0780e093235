/*
 * Reveals the dinner in rounds. Each ServeDinner call uncovers three dishes and advances
 * nextGroup, cycling 1 → 2 → 3 → 1. Group 1 is fish, greens and cake; group 2 is ham, carrots and
 * pudding; group 3 is turkey, potatoes and sauce. If nextGroup holds any value other than 1, 2 or
 * 3, nothing is revealed and the value never changes.
 */
using UnityEngine;

public class XMAS_DinnerController : MonoBehaviour
{
    public XMAS_Dinner_CoveredDish Turkey;
    public XMAS_Dinner_CoveredDish Fish;
    public XMAS_Dinner_CoveredDish Ham;
    public XMAS_Dinner_CoveredDish Potatoes;
    public XMAS_Dinner_CoveredDish Carrots;
    public XMAS_Dinner_CoveredDish Greens;
    public XMAS_Dinner_CoveredDish Sauce;
    public XMAS_Dinner_CoveredDish Cake;
    public XMAS_Dinner_CoveredDish Pudding;

    public int nextGroup = 1;

    public void ServeDinner()
    {
        switch (nextGroup)
        {
            case 1:
                Fish.RevealDishCover(true);
                Greens.RevealDishCover(true);
                Cake.RevealDishCover(true);
                nextGroup = 2;
                break;
            case 2:
                Ham.RevealDishCover(true);
                Carrots.RevealDishCover(true);
                Pudding.RevealDishCover(true);
                nextGroup = 3;
                break;
            case 3:
                Turkey.RevealDishCover(true);
                Potatoes.RevealDishCover(true);
                Sauce.RevealDishCover(true);
                nextGroup = 1;
                break;
            default:
                break;
        }
    }

}
