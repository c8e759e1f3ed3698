/*
 * Provides a debug panel whose buttons add fixed amounts of money, plus a button that resets the
 * tutorial. A tap on one of these buttons clears canTouch and starts a one-second punch animation;
 * ResetTouch sets canTouch again when the punch ends. Money changes are saved to PlayerPrefs and
 * shown in the total text.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
public class controDebug : MonoBehaviour
{
    public List<GameObject> listBtnDebug;
    public GameObject objTotalTest;
    public GameObject btnCancel;
    public GameObject btnReplayTutorial;

    /// <summary>
    /// Holds the transforms of listBtnDebug in matching index order; it is filled in Awake.
    /// </summary>
    private List<Transform> listTransfromBtn;
    private TextMesh txtTotalTest;

    private bool canTouch;
    private Renderer renderTotalText;
    private void Awake()
    {
        canTouch = true;
        txtTotalTest = objTotalTest.GetComponent<TextMesh>();
        listTransfromBtn = new List<Transform>();
        renderTotalText = txtTotalTest.GetComponent<Renderer>();        
        for (int i = 0; i < listBtnDebug.Count; i++)
        {
            listTransfromBtn.Add(listBtnDebug[i].transform);
        }

        renderTotalText.sortingLayerName = "Component";
        renderTotalText.sortingOrder = 1;
    }

    void OnEnable()
    {
        // Re-enabling resets canTouch because the Cancel branch hides the panel with canTouch
        // still false.
        canTouch = true;
        EasyTouch.On_TouchStart += On_TouchStart;
    }

    void OnDisable()
    {
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    void UnsubscribeEvent()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }
    public void On_TouchStart(Gesture gesture)
    {
        if (canTouch)
        {
            for (int i = 0; i < listBtnDebug.Count; i++)
            {
                // The first matching button wins, and its index picks the amount in SetMoney.
                if (gesture.pickedObject == listBtnDebug[i])
                {
                    canTouch = false;
                    ControlSound.instance.PlaySoundButtonClickOther();
                    SetMoney(i);
                    // Punches 0.02 along X for 1 s with 10 vibrations, then calls ResetTouch.
                    listTransfromBtn[i].transform.DOPunchPosition(new Vector3(0.02f, 0, 0), 1f, 10, 1.0f, false).OnComplete(ResetTouch);
                    break;
                }
            }

            if (gesture.pickedObject == btnReplayTutorial)
            {
                ControlSound.instance.PlaySoundButtonCancel();
                btnReplayTutorial.transform.DOPunchPosition(new Vector3(0.02f, 0, 0), 1f, 10, 1.0f, false).OnComplete(ResetTouch);
                canTouch = false;

                Common.quitGame = true;
                // Stores 0 under the tutorial key and sets Common.quitGame.
                PlayerPrefs.SetInt("CGCPBTutorial", 0);                               
                Common.seeAround = false;
            }
        }
        else
        {
            // Cancel only works while canTouch is false, that is during a button's punch.
            if (gesture.pickedObject == btnCancel)
            {
                ControlSound.instance.PlaySoundButtonCancel();
                gameObject.SetActive(false);
                canTouch = false;
            }            
        }
    }
    // Use this for initialization
    void Start()
    {
        canTouch = true;
        txtTotalTest.text = "合計 :" + Common.money.ToString() + "汚金";
    }

    private void SetMoney(int _money)
    {
        // The index maps to an amount: 0 adds 10, 1 adds 100, 2 adds 1000 and 3 adds 10000. Any
        // other index adds nothing, but the money is still saved and the text refreshed.
        switch (_money)
        {
            case 0:
                Common.money += 10;
                break;
            case 1:
                Common.money += 100;
                break;
            case 2:
                Common.money += 1000;
                break;
            case 3:
                Common.money += 10000;
                break;
        }
        PlayerPrefs.SetInt("CGCPBMoney", Common.money);
        txtTotalTest.text = "合計 :" + Common.money.ToString() + "汚金";
    }

    private void ResetTouch()
    {
        canTouch = true;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
