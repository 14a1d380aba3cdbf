/*
 * Keeps one persistent instance that loads the name of every TextAsset under the Resources folder
 * "CustomCode" and adds a component of that class name to its own GameObject. Each frame it
 * watches the loaded level name and Time.timeScale. It raises NewSceneEvent when the level name
 * changes, PauseEvent when the time scale becomes zero, and ResumeEvent when it leaves zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomResourcesManager : MonoBehaviour
{
	private const string CUSTOM_ITEM_PATH = "CustomCode";
	
	public static CustomResourcesManager Instance;
	
	public event EmptyEventHandler NewSceneEvent;
	public event EmptyEventHandler PauseEvent;
	public event EmptyEventHandler ResumeEvent;
	
	List<string> classes;
	
	string currentLevel = string.Empty;
	
	float time = 0;
	
	float currentTimescale = 1;

	void Awake()
    {
		Init();
	}
	
	void Init ()
    {
		// A second copy destroys its whole GameObject, so only the first manager loads classes and
		// raises events.
		if (Instance == null)
        {
			Instance = this;
			transform.parent = null;
			DontDestroyOnLoad(this);
			LoadClassesByResources();
			MakeItems();
		}
		else
        {
			Destroy(this.gameObject);
		}
	}
	
	void LoadClassesByResources ()
    {
		classes = new List<string>();
		Object[] assets = Resources.LoadAll(CUSTOM_ITEM_PATH, typeof(TextAsset));
		
		foreach (Object o in assets)
        {
			TextAsset t = (TextAsset)o;
			
			classes.Add(t.name);
			
			Debug.Log("Load class: " + t.name);
		}
	}
	
	void MakeItems ()
    {
		foreach (string s in classes)
        {
			try
            {
				// Each asset name is used as a class name. A name that fails is logged and
				// skipped, so the remaining classes are still added.
				this.gameObject.AddComponent(s);
			}
			catch (System.Exception ex)
            {
				Debug.LogException(ex);
			}
		}
	}
	
	void Update ()
    {
        // time counts up by deltaTime while timeSinceLevelLoad restarts from zero on a level load.
        // Once time gets ahead of it, the level name is compared.
        if (time > Time.timeSinceLevelLoad)
			SetNewLevel();
		else
			time += Time.deltaTime;
		if (Time.timeScale != currentTimescale)
			ProcessTimescale();
	}
	
	void SetNewLevel ()
    {
		string current = Application.loadedLevelName;
		if (current != currentLevel)
        {
			time = 0;
			currentLevel = current;
			if (NewSceneEvent != null)
				NewSceneEvent();
		}
	}
	
	void ProcessTimescale()
    {
		if (Time.timeScale == 0)
        {
			if (PauseEvent != null)
				PauseEvent();
			currentTimescale = Time.timeScale;
		}
		else
        {
			// Only a change from zero raises ResumeEvent. Going from 1 to 0.5, for example, just
			// records the new scale.
			if (currentTimescale == 0)
            {
				currentTimescale = Time.timeScale;
				if (ResumeEvent != null)
					ResumeEvent();
			}
			else
            {
				currentTimescale = Time.timeScale;
			}
		}
	}
}
