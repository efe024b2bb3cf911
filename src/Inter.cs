/*
 * Every ten seconds, shows the notNet object while the device is offline and nothing has been
 * bought, and hides it otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Inter : MonoBehaviour
{
    public GameObject notNet;
    void Start()
    {
        StartCoroutine(Refresh());
    }
    IEnumerator Refresh()
    {
        while (true)
        {
            // The wait comes first, so the first check happens ten seconds after Start, not at
            // once.
            yield return new WaitForSeconds(10);
            if (Application.internetReachability == NetworkReachability.NotReachable && UIManager._instance.isBuy == 0)
            {
                if (!notNet.activeInHierarchy)
                {
                    notNet.SetActive(true);
                }

            }
            else
            {
                if (notNet.activeInHierarchy)
                {
                    notNet.SetActive(false);
                }
            }
        }
    }
}
