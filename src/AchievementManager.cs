using UnityEngine;
using System.Collections.Generic;
using System.IO;

//Achievement this is achievement is uesd in the achievement manger for the list of achievements
//All of the achievements script data can be changed in a text file located with the application
//Data is as folllows: id progress goal submitted name

public class Achievement
{
	public string id, name;
	public int progress;
	/// <summary>
	/// diff is the progress value at the last report. getDiff returns the gain since then and moves
	/// the baseline. For example, diff 3 and progress 7 return 4, and the next call returns 0.
	/// </summary>
	public int diff;
	public int goal;
	public bool submitted;
	
	/// <summary>
	/// Arguments are in file column order: id, progress, goal, submitted, name.
	/// </summary>
	public Achievement(string id, int progress, int goal, bool submitted, string name)
	{
		this.id = id;
		this.progress = progress;
		this.goal = goal;
		this.submitted = submitted;
		this.name = name;
		diff = progress;
	}
	
	public int getDiff()
	{
	    int d = progress - diff;
		diff = progress;
		return d;
	}
	
	public bool isCompleted()
	{
		return progress >= goal;
	}
}

//AchievementManager is used to hold, change, and submit achievements to Google Play
//The achievement manager contains the list of all Achievements in the game as wll as all the methods to call to change them

public class AchievementManager : MonoBehaviour {
	
	List<Achievement> AchievementList;
	// The file that OnDestroy writes and the next Start reads back.
	string filePath;

	public void Start () 
	{
		AchievementList = new List<Achievement>();
		print("getting file");

		print("opening file");
		TextAsset theReader = Resources.Load ("achievements") as TextAsset;
		// The saved progress is read in place of the shipped asset once the file exists.
		filePath = System.IO.Path.Combine(Application.streamingAssetsPath, "achievements.txt");
		
		// Blank lines are skipped. Every other line needs five tab-separated fields. A short line
		// or a non-numeric progress or goal throws, and the lines after it are not loaded.
		string[] lines = (File.Exists(filePath) ? File.ReadAllText(filePath) : theReader.text).Split("\n"[0]);
		foreach(string l in lines)
		{
			if (l.Trim().Length == 0)
			{
				continue;
			}
			string [] data = l.Split('\t');
			print(data[0]);
			Achievement ach = new Achievement(data[0], int.Parse(data[1]), int.Parse(data[2]), bool.Parse(data[3]),  data[4]);
			AchievementList.Add(ach);
		}
	}
	
	public void Update()
	{
		if (ETCInput.GetButtonDown("Reset"))
		{
			GooglePlayManager.Instance.ResetAllAchievements();
		}
	}
	
	public void Progress(string id, int increment)
	{
		foreach(Achievement ach in AchievementList)
		{
			// Completed achievements take no more progress, so progress overshoots goal by at most
			// the final increment.
			if (ach.id == id && !ach.isCompleted())
			{
				ach.progress += increment;
				print(ach.progress + " " + ach.id);	
				
				// Connect runs only at the moment an achievement completes. Other progress waits
				// for a later Connect, such as the one in OnDestroy.
				if(ach.isCompleted() && !ach.submitted){
					print("Connecting to Google Play.");
					Connect();
		}
				
			}
			
		}
	}
	
	/// <summary>
	/// Does nothing unless connected. Unsent progress stays pending in diff until a later call.
	/// </summary>
	public void Connect()
	{
		//Make sure that the application is connected to Google Play
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
		//for each entry in the achievement list, will send its state to google play
		foreach (Achievement ach in AchievementList)
		{
			if (!ach.isCompleted())
			{
				print("Achievement" + ach.id + " has not been completed");
				//incremental achievements send their progress, single step achievements wait until completed
				if (ach.goal != 1){
					// getDiff consumes the pending gain, so each unit of progress is sent once.
					GooglePlayManager.Instance.IncrementAchievement(ach.name,ach.getDiff());}
			}
			else if (!ach.submitted)
			{
				print("Achievement " + ach.id + "is being submitted");
				GooglePlayManager.Instance.UnlockAchievement(ach.name);
				// Marked after unlocking so later Connect calls skip it.
				ach.submitted = true;
			}
			else
			{
				print("Achievement " + ach.id + " has already been submitted.");
			}
		}
		}
	}
	public void Reset(string id)
	{
		foreach(Achievement ach in AchievementList)
		{
			if (ach.id == id && !ach.isCompleted())
			{
				ach.progress = 0;
				ach.diff = 0;
				ach.submitted = false;
				GooglePlayManager.Instance.ResetAchievement(ach.name);
				
			}
			
		}
	}
	//when destory is called the achievement manger will submit all the target that have non submitted targets from update,
	//and it will backup all target back to the achievements text file
	public void OnDestroy()
	{
		Connect();
		print("overwriting file");
		StreamWriter theWriter = new StreamWriter(filePath);
		foreach(Achievement ach in AchievementList)
		{
			// Same tab-separated column order that Start parses.
			string w = ach.id + '\t' + ach.progress.ToString() + '\t' + ach.goal.ToString() + '\t' + ach.submitted.ToString() + '\t' + ach.name.ToString();
			theWriter.WriteLine(w);
		}
		theWriter.Close();
	}
}
