/*
 * Shows one team's currency as a row of eight digit objects spaced along world Z. Enabling the
 * component fills the row with zeros. Each income event reads the team's currency, cuts it to an
 * int and replaces all eight digit objects.
 */
using UnityEngine;

public class TeamCashView : MonoBehaviour
{
    private void OnEnable()
    {
        Singleton<EventManager>.Instance.onIncomeTimerTriggered += IncomeEventHandler;

        // initialize with 0
        objs = new GameObject[8];
        for (int i = 0; i < 8; ++i)
        {
            objs[i] = Instantiate(digitPrefabs.digits[0], transform.position + new Vector3(0, 0, i * spacing), transform.rotation);
        }
    }

    private void OnDisable()
    {
        Singleton<EventManager>.Instance.onIncomeTimerTriggered -= IncomeEventHandler;

        // OnEnable makes eight new digits, so these go.
        foreach (GameObject obj in objs)
        {
            Destroy(obj);
        }
    }

    private void IncomeEventHandler()
    {
        int cash = (int)Singleton<GameManager>.Instance.state.teamStates[team].currency;
        CreateCurrencyObject(cash);
    }

    private void CreateCurrencyObject(int currency)
    {
        for (int i = 1; i < 9; ++i)
        {
            // Digit i counts from the ones place: 4572 with i=2 gives (4572 % 100) / 10 = 7.
            // Values with more than eight digits lose their highest digits.
            int digit = (int)(currency % Mathf.Pow(10, i)) / (int)Mathf.Pow(10, (i-1));
            // The old object is destroyed before its slot is refilled, so the array keeps exactly
            // eight live digits.
            Destroy(objs[i-1]);
            objs[i-1] = Instantiate(digitPrefabs.digits[digit], transform.position + new Vector3(0, 0, i * spacing), transform.rotation);
            // Moved under this object's parent instead of staying at the scene root.
            objs[i-1].transform.parent = transform.parent;
        }
    }
    public DigitPrefabs digitPrefabs;
    public int team;
    public float spacing;

    GameObject parent;
    GameObject[] objs;
}
