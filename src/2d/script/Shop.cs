/*
 * Loads and saves money and the bulletsMag of the first seven player weapons through PlayerPrefs,
 * under the keys money and w1 to w7. When a key is missing, Open keeps the current value.
 */
using UnityEngine;

public class Shop : MonoBehaviour
{
    public void Open()
    {
        PlayerController playerController = GameController.Instance.playerController;
        Weapon[] weapons = GameController.Instance.playerWeapons.weapons;
        playerController.money = PlayerPrefs.GetInt("money", playerController.money);
        for (int i = 0; i < 7; i++)
        {
            weapons[i].bulletsMag = PlayerPrefs.GetInt("w" + (i + 1), weapons[i].bulletsMag);
        }
    }

    public void SaveShopPrefs()
    {
        Weapon[] weapons = GameController.Instance.playerWeapons.weapons;
        PlayerPrefs.SetInt("money", GameController.Instance.playerController.money);
        for (int i = 0; i < 7; i++)
        {
            PlayerPrefs.SetInt("w" + (i + 1), weapons[i].bulletsMag);
        }
    }
}
