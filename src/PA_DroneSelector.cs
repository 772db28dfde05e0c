using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PA_DroneSelector : MonoBehaviour
{
    /// <summary>
    /// Static, so the chosen drone and colour scheme survive scene loads and are shared by every
    /// selector.
    /// </summary>
    public static int droneIndex = 0;
    public static int materialIndex = 0;
    public Text outputText;
    public void Awake()
    {
        // Applies the stored selection on load, so the scene reflects choices made earlier.
        UpdateDrones();
        UpdateMats();
    }
    public void CycleDroneIndex(string polarity)//Cycles through the Drones Index
    {
        //Increase index if incoming string is "+"
        if (polarity == "+")
        {
            // Wraps over three drones, 0 to 2: '+' from 2 gives 0, '-' from 0 gives 2. Any other
            // string leaves the index unchanged but still refreshes.
            if (droneIndex >= 2)
            {
                droneIndex = 0;
            }
            else
            {
                droneIndex++;
            }
        }
        //Decrease index if incoming string is "-"
        if (polarity == "-")
        {
            if (droneIndex <= 0)
            {
                droneIndex = 2;
            }
            else
            {
                droneIndex--;
            }
        }
        UpdateDrones();
        UpdateMats();
    }
    public void CycleMatIndex(string polarity)//Cycles through the Drone Shader Mats
    {
        //Increase index if incoming string is "+"
        if (polarity == "+")
        {
            // Four schemes, 0 to 3, wrapping the same way; every mats and night-light list needs
            // at least four entries.
            if (materialIndex >= 3)
            {
                materialIndex = 0;
            }
            else
            {
                materialIndex++;
            }
        }
        //Decrease index if incoming string is "-"
        if (polarity == "-")
        {
            if (materialIndex <= 0)
            {
                materialIndex = 3;
            }
            else
            {
                materialIndex--;
            }
        }
        UpdateDrones();
        UpdateMats();
    }
    public void Update()
    {
        //Update Text Output
        string droneName = string.Empty;//Local string
        if (droneIndex == 0)
        {
            droneName = "Toad";
        }
        if (droneIndex == 1)
        {
            droneName = "BumbleBee";
        }
        if (droneIndex == 2)
        {
            droneName = "UFO";
        }
        if (outputText)//If theres an output text field (visual feedback in demo scenes)
        {
            outputText.text = droneName;
        }
    }
    public GameObject toadDrone;
    public List<Material> toadMats;
    public List<GameObject> toadNightLights;
    [Space(10)]
    public GameObject beeDrone;
    public List<Material> beeMats;
    public List<GameObject> beeNightLights;
    [Space(10)]
    public GameObject ufoDrone;
    public List<Material> ufoMats;
    public List<GameObject> ufoNightLights;
    public void UpdateDrones()
    {
        if (toadDrone)
        {
            // Exactly one drone is active at a time; unassigned drones are skipped.
            toadDrone.SetActive(droneIndex == 0 ? true : false);//toggles active state
        }
        if (beeDrone)
        {
            beeDrone.SetActive(droneIndex == 1 ? true : false);//toggles active state
        }
        if (ufoDrone)
        {
            ufoDrone.SetActive(droneIndex == 2 ? true : false);//toggles active state
        }
    }
    public void UpdateMats()
    {
        if (toadDrone)
        {
            Transform[] allToadParts = toadDrone.transform.GetComponentsInChildren<Transform>();

            foreach (Transform child in allToadParts)//For Each Child Object in the Drone
            {
                // Matches by name substring, so every part to recolour must keep this prefix and
                // carry a MeshRenderer, or GetComponent returns null.
                if (child.name.Contains("Toad ["))//All Toad Parts are named 'Toad ['
                {
                    //Reassigns the material using the current 'materialIndex'
                    child.GetComponent<MeshRenderer>().material = toadMats[materialIndex];
                }
            }
        }
        if (beeDrone)
        {
            Transform[] allBeeParts = beeDrone.transform.GetComponentsInChildren<Transform>();
            foreach (Transform child in allBeeParts)//For Each Child Object in the Drone
            {
                if (child.name.Contains("BumbleBee ["))//All Bee Parts are named 'BumbleBee ['
                {
                    //Reassigns the material using the current 'materialIndex'
                    child.GetComponent<MeshRenderer>().material = beeMats[materialIndex];
                }
            }
        }
        if (ufoDrone)
        {
            Transform[] allUfoParts = ufoDrone.transform.GetComponentsInChildren<Transform>();
            foreach (Transform child in allUfoParts)//For Each Child Object in the Drone
            {
                //The UFO Drone has a seperate Top Propeller rotor that does not use the shader
                if (child.name.Contains("UFO [") && !child.name.Contains("UFO [Propeller] (2)"))//All Ufo Parts are named 'UFO ['
                {
                    //Reassigns the material using the current 'materialIndex'
                    child.GetComponent<MeshRenderer>().material = ufoMats[materialIndex];
                }

            }
            //this bit updates the color of the top rotor
            Color newColor = Color.white;//default color if something wrong happens

            //set color based on current material index
            if (materialIndex == 0)
            {
                // Alpha 0.2 keeps the rotor translucent; the colours follow scheme order: green,
                // cyan, red, yellow for indices 0 to 3.
                newColor = new Vector4(0, 1, 0, 0.2F);
            }
            if (materialIndex == 1)
            {
                newColor = new Vector4(0, 1, 1, 0.2F);
            }
            if (materialIndex == 2)
            {
                newColor = new Vector4(1, 0, 0, 0.2F);
            }
            if (materialIndex == 3)
            {
                newColor = new Vector4(1, 1, 0, 0.2F);
            }
            foreach (Transform child in allUfoParts)//For Each Child Object in the Drone
            {
                //The UFO Drone has a seperate Top Propeller rotor that does not use the shader
                if (child.name == "UFO [Propeller] (2)")
                {
                    //Sets the tint color of the top rotor
                    child.GetComponent<MeshRenderer>().material.SetColor("_TintColor", newColor);
                }

            }
        }
    }
    /// <summary>
    /// Turns off every night light of each active drone, then sets only the one matching the
    /// current scheme to state. All three drone fields must be assigned here.
    /// </summary>
    public void UpdateLights(bool state)
    {
        //Shut OFF All Lights
        if (toadDrone.activeSelf)
        {
            foreach (GameObject obj in toadNightLights)
            {
                obj.SetActive(false);

            }
            toadNightLights[materialIndex].SetActive(state);//Based on material index, toggle the correct light
        }

        if (beeDrone.activeSelf)
        {
            foreach (GameObject obj in beeNightLights)
            {
                obj.SetActive(false);

            }
            beeNightLights[materialIndex].SetActive(state);//Based on material index, toggle the correct light
        }
        if (ufoDrone.activeSelf)
        {
            foreach (GameObject obj in ufoNightLights)
            {
                obj.SetActive(false);

            }
            ufoNightLights[materialIndex].SetActive(state);//Based on material index, toggle the correct light
        }
    }
}
