using SWS;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives each path numberOfCars looping vehicles with random prefabs, at most one per waypoint.
/// </summary>
public class SWTrafficSpawner : MonoBehaviour
{
    public GameObject[] trafficVehicles;

    public PathManager[] pathManagers;

    public int numberOfCars=10;
    // Start is called before the first frame update
    void Start()
    {
        foreach (PathManager pathManager in pathManagers)
        {
            List<int> tempItems = new List<int>();
            for (int i = 0; i < numberOfCars && i < pathManager.transform.childCount; i++)
            {
                int carIndex = Random.Range(0, trafficVehicles.Length);

                // Start waypoints are drawn without repeats, so a path gets at most one car per
                // child waypoint.
                int childIndex = Random.Range(0, pathManager.transform.childCount);
                while (tempItems.Contains(childIndex))
                {
                    childIndex = Random.Range(0, pathManager.transform.childCount);
                }
                tempItems.Add(childIndex);

                GameObject trafficVehicleObject = Instantiate(trafficVehicles[carIndex]);
                trafficVehicleObject.AddComponent(typeof(splineMove));

                trafficVehicleObject.GetComponent<splineMove>().pathContainer = pathManager;
                // The component is added at runtime, so every setting must be made here before its
                // own start.
                trafficVehicleObject.GetComponent<splineMove>().onStart = true;
                trafficVehicleObject.GetComponent<splineMove>().closeLoop = true;
                trafficVehicleObject.GetComponent<splineMove>().loopType = splineMove.LoopType.loop;
                trafficVehicleObject.GetComponent<splineMove>().startPoint = childIndex;

            }
        }

    }


}
