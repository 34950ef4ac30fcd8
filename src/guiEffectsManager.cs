/*
 * Plays floating near-miss and coin popups from two pools of labels. Each call takes the first
 * label whose colour alpha is 0, restarts its animation and particle effect, and sets its text;
 * when every label is visible, the popup is dropped. ShowCash is subscribed to the current race's
 * near-miss money event at Start and removed on destroy. NearMiss is public for callers that reach
 * the last started instance through getInstance.
 */
using UnityEngine;

public class guiEffectsManager : MonoBehaviour
{
    private static guiEffectsManager instance;

    public LabelProvider[] NearMissLabels;
    public LabelProvider[] CoinsLabels;

	// Use this for initialization
	void Start () 
    {
        instance = this;
        DataModel.RaceManager.CurrentRace.NearMissMoneyChangedEvent += ShowCash;
	}

    void OnDestroy()
    {
        // Leaves the race, which can outlive this manager, when it is still the current one.
        if (DataModel.IsInitialized && DataModel.RaceManager.CurrentRace != null)
            DataModel.RaceManager.CurrentRace.NearMissMoneyChangedEvent -= ShowCash;
    }

    public static guiEffectsManager getInstance()
    {
        return instance;
    }

    public void NearMiss( int comboValue)
    {
        foreach (LabelProvider lp in NearMissLabels)
        {
            Color c = lp.label.color;
            // Only an alpha of exactly 0 counts as free; a label that is still partly visible is
            // skipped.
            if (c.a == 0)
            {
                lp.anim.Stop();
                lp.anim.Play();
                lp.effect.Play();

                string text; 
                text = "NEARMISS! ";
                string color;
                color = "<#ffffff>";
                // Levels 2 to 7 get colours from pale yellow through orange to red, levels below 2
                // keep white, and anything above 7 stays red; so combo 9 shows NEARMISS! x9 in
                // red.
                switch (comboValue)
                {
                    case 2:
                        color = "<#fff77b>";
                        break;
                    case 3:
                        color = "<#fff000>";
                        break;
                    case 4:
                        color = "<#ffa63d>";
                        break;
                    case 5:
                        color = "<#ff8a00>";
                        break;
                    case 6:
                        color = "<#ff4e00>";
                        break;
                    case 7:
                        color = "<#ff0000>";
                        break;
                }

                if (comboValue > 7)
                {
                    color = "<#ff0000>";
                }

                text += color + "x" + comboValue + "</color>";

                lp.label.text = text;
                // break stops after one label, so each call shows at most one popup.
                break;
            }
        }
    }

    public void ShowCash( Race race, int val )
    {

        foreach (LabelProvider lp in CoinsLabels)
        {
            Color c = lp.label.color;
            if ( c.a == 0 )
            {
                lp.anim.Stop();
                lp.anim.Play();
                lp.effect.Play();

                lp.label.text = "+" + val;
                break;
            }
        }
    }
}
