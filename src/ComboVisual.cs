/*
 * Shows the near-miss combo as a draining slider with a label. Start subscribes to the shared
 * ComboManager's appear and break events. Each appear refills the slider to 1 and sets a drain
 * speed that grows with the combo level. When Update drains the slider to zero while a combo is
 * shown, it breaks the combo in ComboManager, which fires the break event back into BreakCombo and
 * hides the canvas.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ComboVisual : MonoBehaviour
{

  public static ComboVisual instance;
  public Slider slider;
  public TextMeshProUGUI label;
  public CanvasGroup canvas;
  public float speed = 5;
  private float _speed = 5;
  private float val = 0;
  private bool combo = false;
  // Use this for initialization
  void Start()
  {
    instance = this;
    _speed = speed;
    Race race = DataModel.RaceManager.CurrentRace;
    if (race != null)
    {
      race.RaceStatusChanged += OnRaceComplete;
    }
    ComboManager.getInstance().OnNMComboAppear += OnCombo;
    ComboManager.getInstance().OnNMComboBreak += OnBreak;
    BreakCombo(0);

  }

  void Update()
  {
    if (val > 0)
    {
      val -= _speed * Time.deltaTime;
      slider.value = val;
    }
    else
    {
      if (combo)
      {
        ComboManager.getInstance().breakNearMissCombo();
        BreakCombo(0);
      }
    }
  }

  public void SetCombo(int power)
  {
    combo = true;
    val = 1;
    // power / 10 is integer division, so the multiplier steps: levels 1-9 give speed×1 and levels
    // 10-19 give speed×2; with speed 5, level 12 drains the full slider in 0.1 s.
    _speed = speed * (1 + power / 10);
    canvas.alpha = 1;
    label.text = Localization.Get("ComboKey").ToUpper() + " x" + power + "!";
  }



  public void BreakCombo(int power)
  {
    val = 0;
    combo = false;
    canvas.alpha = 0;
  }

  public void OnCombo(int val)
  {
    SetCombo(val);
  }

  public void OnBreak(int val)
  {
    BreakCombo(val);
  }

  void OnRaceComplete(Race race)
  {
    // Unsubscribes only when the race ends as finished or aborted; any other status change keeps
    // the handlers.
    if (race.Status == RaceState.Finished || race.Status == RaceState.Aborted)
    {
      ComboManager.getInstance().OnNMComboAppear -= OnCombo;
      ComboManager.getInstance().OnNMComboBreak -= OnBreak;
    }
  }

  void OnDestroy()
  {
    // Detaches from the shared ComboManager when the race did not end before this object goes.
    ComboManager.getInstance().OnNMComboAppear -= OnCombo;
    ComboManager.getInstance().OnNMComboBreak -= OnBreak;
  }

}
