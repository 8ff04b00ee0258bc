/*
 * Builds and maintains the in-race points table, with one PlayerTableItem row per car, ordered
 * from most to fewest points. Rows are added through CreateTable. refreshTableEvent re-sorts them
 * while the race runs. raceOverEvent sorts one last time, records the player's place and points
 * and raises showResultEvent. Each swap also moves the row's transform, so the on-screen order
 * follows the list, and the place is read back from the sibling index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PlayerTableDisplay : SingletonGameObject<PlayerTableDisplay>
{
    public delegate void Action();
    public static PlayerTableDisplay.Action showResultEvent;
    /// <summary>
    /// Holds the player's row points. It is updated whenever the table is reordered and when the
    /// race is over.
    /// </summary>
    public static int playerPoints;
    public PlayerTableItem itemPrefab;
    public Transform itemsRoot;
    public Text positionText, placeText;
    public List<PlayerTableItem> playerTableItems;
    private int index;
    private void OnEnable()
    {
        positionText.text = Words.GetWords("place");
        PointDisplay.refreshTableEvent += RefreshTable;
        GameManager.raceOverEvent += RefreshTableAfterOverRace;
    }
    private void OnDisable()
    {
        PointDisplay.refreshTableEvent -= RefreshTable;
        GameManager.raceOverEvent -= RefreshTableAfterOverRace;
    }
    /// <summary>
    /// Binds row i to RCC.rccList[i], so that list needs at least _countItems entries. Rows made
    /// here are not added to playerTableItems and get no colours, so Sort and the place lookup do
    /// not include them.
    /// </summary>
    public void CreateTable(int _countItems, string carName)
    {
        for(int i = 0; i < _countItems; i++)
        {
            PlayerTableItem _tableItem = Instantiate(itemPrefab);
            _tableItem.transform.SetParent(itemsRoot);
            _tableItem.transform.localScale = Vector3.one;
            _tableItem.carNameText.text = carName;
            _tableItem.carControllerV3 = RCC.rccList[i];
        }
    }
    /// <summary>
    /// The player's row is coloured blue and other rows grey. Adding the row to playerTableItems is
    /// what makes it part of sorting and place lookup.
    /// </summary>
    public void CreateTable(RCC_CarControllerV3 _carControllerV3, bool isPlayer, string _carName)
    {
        PlayerTableItem _tableItem = Instantiate(itemPrefab);
        _tableItem.transform.SetParent(itemsRoot);
        _tableItem.transform.localScale = Vector3.one;
        _tableItem.carNameText.text = _carName;
        _tableItem.carControllerV3 = _carControllerV3;
        if (isPlayer)
        {
            _tableItem.pointText.color = ColorMethods.blueColor;
            _tableItem.carNameText.color = ColorMethods.blueColor;
        }
        else
        {
            _tableItem.pointText.color = ColorMethods.greyColor;
            _tableItem.carNameText.color = ColorMethods.greyColor;
        }
        playerTableItems.Add(_tableItem);
        index++;
    }
    void RefreshTableAfterOverRace()
    {
        Sort(playerTableItems);
        ChangePlaceOnTable();
        print("playerPoints = " + playerPoints);
        SendShowResultEvent();
    }
    public void RefreshTable()
    {
        // Once the race is over, only RefreshTableAfterOverRace reorders the table, so refresh
        // events that arrive after the finish are ignored.
        if (GameManager.IsRaceOver == true)
            return;
        Sort(playerTableItems);
    }

    void Swap(List<PlayerTableItem> items, int left, int right)
    {
        if (left != right)
        {
            PlayerTableItem temp = items[left];    
            items[left] = items[right];            
            items[right] = temp;
            // Sort only swaps neighbours, so moving the row now at right to sibling index right
            // also shifts its neighbour back to left, and the visible order keeps matching the
            // list.
            items[right].transform.SetSiblingIndex(right);
        }
        // The place text and playerPoints are recomputed after every swap call, including when
        // left equals right.
        ChangePlaceOnTable();
    }
    /// <summary>
    /// Descending bubble sort: a pair is swapped when the earlier row has fewer points, and passes
    /// repeat until a pass makes no swap. For example, points 5, 9, 7 become 9, 5, 7 and then 9, 7,
    /// 5 in the first pass, and the second pass finds nothing to swap. Equal points are never
    /// swapped, so tied rows keep their current order.
    /// </summary>
    void Sort(List<PlayerTableItem> items)
    {
        bool swapped;
        do
        {
            swapped = false;
            for (int i = 1; i < items.Count; i++)
            {
                if (items[i - 1].currentPoint.CompareTo(items[i].currentPoint) < 0)
                {
                    Swap(items, i - 1, i);
                    swapped = true;
                }
            }
        } while (swapped);
    }

    /// <summary>
    /// Writes the player row's 1-based place as "place/count"; for example, sibling index 2 among 6
    /// rows gives 3/6. It also copies that row's points into playerPoints. If no row is the
    /// player's, nothing changes; if several are, the last one wins.
    /// </summary>
    public void ChangePlaceOnTable()
    {
        foreach (PlayerTableItem item in playerTableItems)
            if (item.carControllerV3._CarCharacteristic.currentCarType == carType.playerCar)
            {
                placeText.text = (item.transform.GetSiblingIndex() + 1).ToString() + "/" + playerTableItems.Count.ToString();
                playerPoints = item.currentPoint;
            }
    }
    /// <summary>
    /// Returns 1 when no player row exists; otherwise returns the 1-based sibling index of the last
    /// player row found.
    /// </summary>
    public int GetPlayerPlace()
    {
        int _place = 1;
        foreach (PlayerTableItem item in playerTableItems)
            if (item.carControllerV3._CarCharacteristic.currentCarType == carType.playerCar)
            {
                _place = item.transform.GetSiblingIndex() + 1;
            }
        return _place;
    }
    public static void SendShowResultEvent()
    {
        if (showResultEvent != null)
        {
            showResultEvent();
        }
    }
}
