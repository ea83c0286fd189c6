/*
 * Shows the injury list as a sequence of floating labels after a ragdoll crash. drawBones first
 * sums every entry's points into bonesScore. showBone then runs every 0.2 seconds: it pops the
 * first ragdolldude injury, spawns a label for it, and adds its points to the GameManager score.
 * Once the list is empty, it shows the total label every 0.4 seconds and plays the sum sound only
 * the first time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions; 

public class bonesCounter : MonoBehaviour {
	public Transform prefab;

	float scrollAmount = 0f;

	static List<string> injuries = new List<string>();
	
	bool bonesCounted = false;
	public static int bonesScore = 0;
	
	public static bonesCounter instance = null;
	// Use this for initialization
	void Start () {

		// Static fields outlive this object, so they are reset when it starts.
		instance = this;
		injuries = new List<string>();
		bonesScore = 0;


	}
	
	// Update is called once per frame
	void Update () {
	
	}



	public static void drawBones(){
		// The total is taken before showBone starts removing entries, so it covers the whole list.
		injuries = ragdolldude.instance.injuriesList;
		getBonesTotalScore ();
		instance.StartCoroutine (instance.showBone (0.2f));

	}




	public IEnumerator showBone(float time){
		yield return new WaitForSeconds(time);
		if (ragdolldude.instance != null) {

			if(ragdolldude.instance.injuriesList.Count > 0){
				string boneName = ragdolldude.instance.injuriesList[0];
				GameObject g = NGUITools.AddChild (gameObject, prefab.gameObject);
				g.GetComponent<UILabel>().color = Color.white * 0.15f;
				g.transform.localScale *= 0.4f;
				g.GetComponent<UILabel>().text = boneName;
				g.GetComponent<TimeText>().GoUp();
				ragdolldude.instance.injuriesList.RemoveAt(0);
			
				// Takes the digits just before "pts", so "6 broken ribs  +15 pts" yields 15, not
				// 6.
				string valueString = Regex.Match(boneName, @"\d+(?=\s*pts)").Value;
				int value = int.Parse(valueString);
				GameManager.instance.AddScore(value);
				SoundManager.instance.PlayBonesCountSound();
			}
			else{
				
				GameObject g = NGUITools.AddChild (gameObject, prefab.gameObject);
				g.GetComponent<UILabel>().color = Color.red;
				g.transform.localScale *= 0.6f;
				g.GetComponent<UILabel>().text = "Your injuries earned you " + bonesScore + " Extra points";
				g.transform.localRotation = Quaternion.Euler(0, 0, 5);
				if(!bonesCounted){

					SoundManager.instance.PlayBonesSumSound();
					bonesCounted = true;
				}
			}
		
			if(ragdolldude.instance.injuriesList.Count > 0){
				instance.StartCoroutine (instance.showBone (0.2f));
			}
			else{

				instance.StartCoroutine (instance.showBone (0.4f));
			}
		}
	}
	




	void drawBonus(){
		GameObject g = NGUITools.AddChild (HUD.instance.time.gameObject, prefab.gameObject);
		g.GetComponent<UILabel>().color = Color.red * 0.15f;
		g.transform.localPosition += Vector3.left * 50f;
		g.transform.localScale *= 0.4f;
		g.GetComponent<UILabel>().text = "+15";
		g.GetComponent<TimeText> ().GoRight ();

	}

	public static void getBonesTotalScore(){
		bonesScore = 0;
		// Uses the same pattern as showBone, so the total and the per-label points agree.
		foreach (string s in ragdolldude.instance.injuriesList){
			string valueString = Regex.Match(s, @"\d+(?=\s*pts)").Value;
			int value = int.Parse(valueString);
			bonesScore += value;
		}
	}

	
	
}
