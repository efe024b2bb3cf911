/*
 * Decides once, in Awake, where this notice sits: when offline without a purchase it moves under
 * endPos and shows, otherwise it moves under startPos and hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetConnect : MonoBehaviour
{
    public Transform startPos;
    public Transform endPos;
    
    void Awake()
    {
        // UIManager._instance must already exist when this Awake runs.
        if (Application.internetReachability == NetworkReachability.NotReachable && UIManager._instance.isBuy == 0)
        {
            ShowNotNet();
        }
        else
        {
            ShowRecommend();
        }
        
    }

    public void ShowRecommend ()
    {
        transform.SetParent(startPos, false);
        gameObject.SetActive(false);
    }    
    
    public void ShowNotNet ()
    {
        transform.SetParent(endPos, false);
        gameObject.SetActive(true);

    } 
}
