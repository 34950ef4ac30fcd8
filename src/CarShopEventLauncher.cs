/*
 * Opens the car shop scene focused on the car that matches a given power. ShowCarWithPower stores
 * the power and a flag in statics and loads the scene, and Start in the new scene runs SwitchToCar
 * only while the flag is set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CarShopEventLauncher : MonoBehaviour
{
    public UI_BuyableItemsManager buyableItemsManager;
    public CenteringScroll centeringScroll;
    public Button carsButton;

    /// <summary>
    /// Static so the values survive the load into the carShop scene.
    /// </summary>
    public static int power;
    public static bool show = false;

    public static void ShowCarWithPower(int power)
    {
        CarShopEventLauncher.power = power;
        show = true;
        Loading.LoadScene("carShop");
    }

    void Start()
    {
        if (!show)
            return;

        StartCoroutine(SwitchToCar());
    }

    private IEnumerator SwitchToCar()
    {
        // The index is one plus the number of whole rank steps above RANK_START; with RANK_START
        // 100 and RANK_STEP 50, power 230 gives 130/50+1 = 3.
        var power = CarShopEventLauncher.power - Constants.Default.RANK_START;
        var index = power / Constants.Default.RANK_STEP + 1;
		UI_BuyableItemsManager.index = index;
		
        carsButton.onClick.Invoke();
        yield return new WaitForSeconds(1);
		
        centeringScroll.CenterOnItem(buyableItemsManager.mButtons[index].GetComponent<RectTransform>());
		// Clearing the flag after centering stops later loads of the scene from jumping to the car
		// again.
		show = false;
	}
}
