/*
 * Keeps the player's coin count, starting at 10, and shows it on a UI text every frame. Each
 * Coin-tagged trigger adds coinValue, which MegaFruit doubles and halves, and generators spend
 * coins through subtractCoins after checking coinAmount.
 */
using UnityEngine;

public class CoinCollect : MonoBehaviour
{
    private int coinsCollected = 10;
    public UnityEngine.UI.Text coinDisplay;
    private int coinValue = 1;

    // Start is called before the first frame update
    void Start()
    {
        coinDisplay.text = "Coins: " + coinsCollected;
    }

    // Update is called once per frame
    void Update()
    {
        coinDisplay.text = "Coins: " + coinsCollected;
        Debug.Log("Coin Value: " + coinValue);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Coin"))
        {
            // With coinValue 2 during a mega fruit, one coin raises 10 to 12.
            coinsCollected += coinValue;
            coinDisplay.text = "Coins: " + coinsCollected;
        }
    }

    public int coinAmount()
    {
        return coinsCollected;
    }

    public void setCoinValue(int value)
    {
        coinValue = value;
    }

    public int getCoinValue()
    {
        return coinValue;
    }

    public void subtractCoins(int amount)
    {
        coinsCollected -= amount;
    }
}
