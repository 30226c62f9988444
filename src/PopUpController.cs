using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Information pop-up: shows one of its messages (2: not enough coins, 5: hero locked until level 10).
/// </summary>
public class PopUpController : MonoBehaviour
{
    public Text txtInformation;
    public string[] informations;

    public void ShowInfomationPopUp(int index)
    {
        txtInformation.text = informations[index];
    }
}
