/*
 * Confirmation popup for buying a vehicle or a colour. Each time it is enabled it reads
 * isPurchase: true shows Yes/No with a confirmation message, false shows Back/Store with a
 * not-enough-gold warning. Yes asks VehicleSelection to buy the active vehicle when PurchasingType
 * is true, or the active colour otherwise, then hides the popup. Callers must set both flags
 * before activating it, because OnEnable reads them at that moment.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchasingPopUp : MonoBehaviour
{
    public bool isPurchase;
	public bool PurchasingType;
    public Text msg;
    public Text title;
    public GameObject noBtn;
    public GameObject yesBtn;
    public GameObject backBtn;
    public GameObject storeBtn;
    public GameObject storePop;

    void OnEnable()
    {
        PopUpInit();

        print("isPurchasing " + isPurchase);
    }
    void PopUpInit()
    {
        if (isPurchase)
        {
            noBtn.SetActive(true);
            yesBtn.SetActive(true);

            backBtn.SetActive(false);
            storeBtn.SetActive(false);

            msg.text = "Are You Sure ?";
            title.text = "Confirmation";
        }
        else
        {
            noBtn.SetActive(false);
            yesBtn.SetActive(false);

            backBtn.SetActive(true);
            storeBtn.SetActive(true);
            msg.text = "Not Enough Gold To Buy This \n Go To Store";
            title.text = "Warning";
        }
    }

    public void NoBtnClicked()
    {
        BackBtnClicked();
    }

    public void YesBtnClicked()
    {
		if (PurchasingType)
        	FindObjectOfType<VehicleSelection>().PurchaseActiveVehicle();
		else
			FindObjectOfType<VehicleSelection>().PurchaseActiveColor();
        BackBtnClicked();
    }

    public void BackBtnClicked()
    {
        // The popup is deactivated rather than destroyed, so it can be reused and is rebuilt on
        // its next enable.
        gameObject.SetActive(false);
    }

    public void StoreBtnClicked()
    {
        storePop.SetActive(true);
    }

}
