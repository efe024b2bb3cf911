using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Panel with a fixed illustration, hidden after registering.
/// </summary>
public class RcommendPanel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        UIManager._instance.AddPanel(gameObject);
        GetComponent<Image>().sprite = Resources.Load<Sprite>("Texture/Image/illust/Stage1_1");
        gameObject.SetActive(false);

    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
