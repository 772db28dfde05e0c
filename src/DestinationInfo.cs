/*
 * Runs the effects of reaching a destination point. DestinationComplete shows a hint box, toggles
 * the configured objects, plays a fade, adds the cash award and briefly shows extra objects, and
 * any of these can be delayed. On enable it can place a chosen player vehicle at a given
 * transform, and it also refreshes the cash labels. Delayed steps use Invoke with method names,
 * and each thing it shows is paired with a later call that hides it. All state it touches lives on
 * the shared game model and controller, reached through the inherited game reference.
 */
using UnityEngine;

public class DestinationInfo : GameElements
{
	[Header("Activations Deactivations On Destination Complete")]
	public GameObject[] Activation;
	public GameObject[] Deactivation;
	[Header("Delay if any....!")]
	public bool isActivationDeactivationDelay;
	public float delayTime;
	public float HintBoxDisplayTime = 2f;
	[Header("How Much Time Hint Box Should Display")]
	public bool isDisplayBox;
	public string MessageToDisplay;
	[Header("How Much Time After Hint Box Appear")]
	public bool isBoxDelay;
	public float HintBoxDelayTime;
	[Header("Fade In and Out Time")]
	public bool isFadeOutEffect;
	public float FadeInOutTime = 2f;
	[Header("Temporary Activation & Deactivation Objects")]
	public bool isTempActivation;
	public GameObject[] TempActivationObjects;
	public float ActivationDuration;

	[Header("Use Your Custom Vehicle 0 for Bike 1 for Eagle")]
	public bool isCustomVehicle;
	public int CustomVehicleNumber;
	public Transform CustomVehiclePosition;

	[Header("Cash To Give")]
	public float Cash;
	public float CashBoxDisplayTime = 2f;
	[Header("How Much Time Cash Box Should Display")]
	public bool isDisplayCashBox;
	[Header("How Much Time After Cash Box Appear")]
	public bool isCashBoxDelay;
	public float CashBoxDelayTime;
	/// <summary>
	/// This runs on every enable, so the vehicle placement and the label refresh happen again each
	/// time the object is re-enabled.
	/// </summary>
	void OnEnable()
	{
		ActivateCustomVehicle();
		CashCalculation();
	}
	public void DestinationComplete()
	{
		ShowHintBox();
		ActivationDeactivation();
		FadeEffect();
		CashAddition();
		ActivateTempObjects();
	}
	void ShowHintBox()
	{
		if(isDisplayBox)
		{
			// The text is set straight away, even when the box itself is delayed.
			game.model.hints.hintText.text = MessageToDisplay;
			if(isBoxDelay)
			{
				Invoke("DisplayBox",HintBoxDelayTime);
			}
			else
			{
				DisplayBox();
			}
		}
	}
	void DisplayBox()
	{
		game.model.hints.HintBox.SetActive(true);
		// The hide timer starts when the box appears. With HintBoxDelayTime 1 and
		// HintBoxDisplayTime 2, the box is visible from second 1 to second 3.
		Invoke("WaitForHintShow",HintBoxDisplayTime);
	}
	void WaitForHintShow()
	{
		game.model.hints.HintBox.SetActive(false);
	}
	void ShowCashBox()
	{
		if(isDisplayCashBox)
		{
			game.model.hints.CashBoxText.text = Cash.ToString();
			if(isCashBoxDelay)
			{
				Invoke("DisplayCashBox",CashBoxDelayTime);
			}
			else
			{
				DisplayCashBox();
			}
		}
	}
	void DisplayCashBox()
	{
		game.model.hints.CashBox.SetActive(true);
		Invoke("WaitForCashBoxShow",CashBoxDisplayTime);
	}
	void WaitForCashBoxShow()
	{
		game.model.hints.CashBox.SetActive(false);
	}
	void ActivationDeactivation()
	{
		// Activation and deactivation share one delay flag and one delayTime. An empty array
		// schedules nothing.
		if(Activation.Length > 0)
		{
			if(isActivationDeactivationDelay)
			{
				Invoke("ActivateObject",delayTime);
			}
			else
			{
				ActivateObject();
			}
		}
		if(Deactivation.Length > 0)
		{
			if(isActivationDeactivationDelay)
			{
				Invoke("DeActivateObject",delayTime);
			}
			else
			{
				DeActivateObject();
			}
		}
	}
	void ActivateObject()
	{
		for (int i = 0; i < Activation.Length; i++)
		{
			if(Activation[i] != null)
			{
				Activation[i].SetActive(true);
			}
		}
	}
	void DeActivateObject()
	{
		for (int i = 0; i < Deactivation.Length; i++)
		{
			if(Deactivation[i] != null)
			{
				Deactivation[i].SetActive(false);
			}
		}
	}
	void FadeEffect()
	{
		if(isFadeOutEffect)
		{
			// The hide is scheduled first, FadeInOutTime seconds from now. FadeInOutFalse then
			// clears the isAgain animator flag and deactivates the fade object.
			Invoke("FadeInOutFalse",FadeInOutTime);
			game.model.level.FadeInAndOut.gameObject.SetActive(true);
			game.model.level.FadeInAndOut.SetBool("isAgain",true);
		}
	}
	void FadeInOutFalse()
	{
		game.model.level.FadeInAndOut.gameObject.SetActive(false);
		game.model.level.FadeInAndOut.SetBool("isAgain",false);
	}
	void ActivateCustomVehicle()
	{
		if(isCustomVehicle)
		{
			// An index past the end falls back to 0, so with two vehicles a number of 5 becomes 0.
			// Only index 0 sets isStartWithBike true.
			if(CustomVehicleNumber >= game.model.general.player_vehicles.Length)
			{
				CustomVehicleNumber = 0;
			}
			if(CustomVehicleNumber == 0)
			{
				game.model.transformation.isStartWithBike = true;
			}
			else
			{
				game.model.transformation.isStartWithBike = false;	
			}
			game.model.general.player_vehicles[CustomVehicleNumber].transform.position = CustomVehiclePosition.position;
			game.model.general.player_vehicles[CustomVehicleNumber].transform.rotation = CustomVehiclePosition.rotation;
			game.controller.tranformation.SelectedPlayerActivationWithControls();
		}
		else
		{

		}
	}
	void CashAddition()
	{
		// The award is always added, even when it is zero or negative, but only a positive amount
		// shows the cash box.
		game.model.level.CurrentLevelInfo.EarnedCash += Cash;
		if(Cash > 0)
		{
			Debug.Log("There is some cash to be Awarded");
			ShowCashBox();
		}
		else
		{
			Debug.Log("No Cash");
		}
		CashCalculation();
	}
	void CashCalculation()
	{
		game.model.general.GamePlayCash.text = game.model.level.CurrentLevelInfo.EarnedCash.ToString();
		// The total label shows the saved Cash value from PlayerPrefs, not the level's earned
		// cash, so the two labels can differ.
		game.model.general.GamePlayTotalCash.text = PlayerPrefs.GetInt("Cash").ToString();
	}
	void ActivateTempObjects()
	{
		if(isTempActivation)
		{
			for (int i = 0; i < TempActivationObjects.Length; i++)
			{
				if(TempActivationObjects[i] != null)
				{
					TempActivationObjects[i].SetActive(true);	
				}
			}
			// Switches the controller to panel 6 while the temporary objects are shown.
			// DeActivateTempObjects switches back to panel 0 after ActivationDuration.
			game.controller.general.activatingPanels(6);
			Invoke("DeActivateTempObjects",ActivationDuration);
		}
	}
	void DeActivateTempObjects()
	{
		for (int i = 0; i < TempActivationObjects.Length; i++)
		{
			if(TempActivationObjects[i] != null)
			{
				TempActivationObjects[i].SetActive(false);	
			}
		}
		game.controller.general.activatingPanels(0);
	}
}
