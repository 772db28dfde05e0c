/*
 * Keeps lists of all enemies and of the currently tracked enemies for a group. On start it takes
 * its red and green locators from the game model.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyLocator : GameElements {

	public List<Transform > AllEnemies;
	public GameObject RedLocator;
	public GameObject GreenLocator;
	public List<Transform > CurrentEnemies;

	public Transform AimTarget;


	
	void Start()
	{
		RedLocator = game.model.general.RedLocatorBike;
		GreenLocator = game.model.general.GreenLocatorBike;
	}
}
