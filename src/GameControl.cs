using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;

/// <summary>
/// Holds score, tries, streak and menu state shared by all scripts through the static control.
/// </summary>
public class GameControl : MonoBehaviour 
{

	//Static variable for the control - reminder that there can only be one instance of a static variable across the entire game
	public static GameControl control;

	//Score and tries variable
	public int score; //Player score - number of successful ball throws
	public int tries; //Number of failed ball throws allowed
	public int highScore; //The highest score player has ever achieved - stored
	public int scoreStreak; //Score made without changing tries - stored
	public CanvasGroup menu; //Pause menu object

	/// <summary>
	/// Starts true, so the game begins paused until the menu is closed.
	/// </summary>
	public bool menuOpen = true; //Tracks if menu should be open/closed
	public bool canShowAd = true;
	/// <summary>
	/// Counts games lost before the next ad, one per time tries run out; see ScoreManager.
	/// </summary>
	public int adCounter = 3;

    //Keeps this object alive across all scenes, and destroys any duplicates - since there can only be one control
    void Awake()
	{
		//If no control has been initialised
		if(control == null)
		{
			//Stops this gameobject from being destroyed between scenes
			DontDestroyOnLoad(gameObject);
			//Sets control to this, so it becomes the only gameControl
			control = this;
		}
		//if a control has already been initialised, and its not this - destroy this to prevent duplicates
		else if(control != this)
		{
			// Load still runs after this Destroy call, since the method continues to its end.
			Destroy(gameObject);
		}

		Load();
	}

	public void CloseMenu()
	{
		menuOpen = false;

		menu.alpha = 0;
		menu.blocksRaycasts = false; //Disables player interactions with game
		menu.interactable = false; //Disables UI interactions with game, like buttons
	}

	public void OpenMenu()
	{
		menuOpen = true;

		menu.alpha = 1; //Reveals the pause menu
		menu.blocksRaycasts = true; //Drops the player interactions with game
		menu.interactable = true; //Enables menu buttons

		// Shows at most one ad per arming; canShowAd is set again only when adCounter reaches 0.
		if(canShowAd)
		{
			ShowAd();
			canShowAd = false;
			adCounter = 3;
		}
	}


	public void QuitGame()
	{
		Save();
		Application.Quit();
	}
//Saving/Loading Game Data
public void Save()
{
	// The file format is four Int32 values in this order; Load must read them in the same order.
	FileStream file = File.Create(Application.persistentDataPath + "/playerInfo.nix");
	BinaryWriter bw = new BinaryWriter(file);
	PlayerData data = new PlayerData(); //Creates a new save

	data.score = score; //Saves the score
	data.tries = tries; //Saves the number of tries left
	data.highScore = highScore; //Saves the high score
	data.scoreStreak = scoreStreak; //Saves the current score streak
	
	bw.Write(data.score); //Writes the save data in order
	bw.Write(data.tries);
	bw.Write(data.highScore);
	bw.Write(data.scoreStreak);
	// Closing the writer also closes the file stream and flushes the data.
	bw.Close(); //Closes the save file
}

	public void Load()
	{
	//If the game has already been saved once
	if(File.Exists(Application.persistentDataPath + "/playerInfo.nix"))
	{
		// A file shorter than four Int32 values makes ReadInt32 throw; the file is closed all the same.
		FileStream file = File.Open(Application.persistentDataPath + "/playerInfo.nix", FileMode.Open);
		BinaryReader br = new BinaryReader(file);
		PlayerData data = new PlayerData(); //Reads the save file so it can be used
		try
		{
			data.score = br.ReadInt32();
			data.tries = br.ReadInt32();
			data.highScore = br.ReadInt32();
			data.scoreStreak = br.ReadInt32();
		}
		finally
		{
			br.Close(); //Closes the save file
		}
		
		//Loading save file
		score = data.score; //Loads player score
		tries = data.tries; //Loads player tries left
		highScore = data.highScore; //Loads player high score
		scoreStreak = data.scoreStreak; //Loads player current score streak
	}
	}

//Ads
  	public void ShowAd()
  	{
    	// When no ad is ready, none is shown, but the caller still uses up its chance.
    	if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }

  	}	
}

//Class to store player data in, structed in the order information will be saved in file
[System.Serializable]
class PlayerData
{
	public int score;
	public int tries;
	public int highScore;
	public int scoreStreak;
}
