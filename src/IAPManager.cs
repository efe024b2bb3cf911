/*
 * Handles Unity IAP purchase results: every outcome hides the wait panel, and only
 * OnPurchaseRemove changes game state.
 */
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour
{
    public GameObject waitPanel;
    public int isBuy = 0;
    public void ShowWaitPanel()
    {
        // Pending hides are cancelled first, so repeated calls keep the panel up five seconds
        // after the latest one.
        CancelInvoke("HideWaitPanel");
        waitPanel.SetActive(true);
        Invoke("HideWaitPanel",5f);
    }
    void HideWaitPanel()
    {
        waitPanel.SetActive(false);
    }

    //下载
    public void OnPurchaseComplete1(Product product)
    {
        HideWaitPanel();
    }

    //订阅
    public void OnPurchaseComplete2(Product product)
    {
        HideWaitPanel();
    }

    //解锁
    public void OnPurchaseComplete3(Product product)
    {
        HideWaitPanel();
    }
    public void OnPurchaseRemove(Product product)
    {
        // Stored in PlayerPrefs so the purchase survives restarts, then mirrored to UIManager, and
        // the hint and answer are opened at once.
        PlayerPrefs.SetInt(PersonData.isBuy, 1);
        UIManager._instance.isBuy = 1;
        UIManager._instance.openHit = true;
        UIManager._instance.OpenHit();
        UIManager._instance.OpenAnswer();
        HideWaitPanel();
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        HideWaitPanel();
    }
}
