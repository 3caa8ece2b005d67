/*
 * Singleton that keeps two sound flags and a descending top-three score table in PlayerPrefs under
 * fixed keys. Awake loads them; LevelManager inserts a score and saves at game end, and Main saves
 * after toggling sound.
 */
using UnityEngine;


public class Preferences : MonoBehaviour {
	
	
	public int lastScore;		//	Score Atual
	public int[] score = new int[3];
	private static Preferences instance;
	
	public bool musicEnabled;
	public bool fxEnabled;
	
	private const string fxkey    = "fxenabled";
	private const string musickey = "musicenabled";
	private const string scorekey = "score_";
	
	public int gamecenterscore;
	
	
	public static Preferences Instance {
		get { return instance; }
	}
	
	void Awake() {
		
		instance = this;
		
		LoadConfigs();
	}
	
	public void LoadConfigs() {
		// Stored values are read only when every key exists; otherwise both flags default to on
		// and the current score array is written back.
		if(CheckConfigs()) {
			
			fxEnabled = PlayerPrefs.GetInt(fxkey) == 1;
			musicEnabled = PlayerPrefs.GetInt(musickey) == 1;
			for(int i = 0; i < (score.Length); i++) {
				score[i] = PlayerPrefs.GetInt(scorekey + i);
			}
		}
		else {
			fxEnabled = true;
			PlayerPrefs.SetInt(fxkey, 1);
			musicEnabled = true;
			PlayerPrefs.SetInt(musickey, 1);
			
			for(int i = 0; i < (score.Length); i++) {
				PlayerPrefs.SetInt(scorekey + i, score[i]);
			}
		}
	}
	
	public bool CheckConfigs() {
		
		bool fx = PlayerPrefs.HasKey(fxkey);
		bool music = PlayerPrefs.HasKey(musickey);
		
		bool scoreflag = true;
		for(int i = 0; i < (score.Length) && scoreflag; i++) {
			if(!PlayerPrefs.HasKey(scorekey + i)) {
				scoreflag = false;
			}
		}
		return (fx && music && scoreflag);
		
	}
	
	public void SaveConfigs() {
		if(fxEnabled) {
			PlayerPrefs.SetInt(fxkey, 1);
		}
		else {
			PlayerPrefs.SetInt(fxkey, 0);
		}
		
		if(musicEnabled) {
			PlayerPrefs.SetInt(musickey, 1);
		}
		else {
			PlayerPrefs.SetInt(musickey, 0);
		}
		
		for(int i = 0; i < (score.Length); i++) {
			PlayerPrefs.SetInt(scorekey + i, score[i]);
		}
	}    
	
	/// <summary>
	/// Inserts before the first strictly smaller entry and shifts the rest down, dropping the last:
	/// {50,30,10} with 40 gives {50,40,30}. A value not above any entry is not stored, but
	/// lastScore is still set.
	/// </summary>
	public void InsertScore(int insertion) {
		int i = 0;
		bool flag = false;
		while (!flag && (i<score.Length) )
		{
			if ( score[i] < insertion)
			{
				for (int j = score.Length-1; j > i; j--)
				{
					score[j]=score[j-1];
				}
				score[i] = insertion;
				flag = true;
			}
			i++;
		}
		lastScore = insertion;
	}
}
