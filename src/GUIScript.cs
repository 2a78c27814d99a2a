/*
 * Runs a gaze-driven VR menu and two play modes, a slingshot game and a dart mode, through one
 * integer state machine in Update. Start restores a saved first-run time and the purchase flags,
 * then after 1.5 s hides the title and enters the menu state. Each frame Update reads the
 * Cardboard trigger or the Space key as input and the Cardboard tilt as back, then branches on
 * gamestate to raycast menu buttons, run a mode, or handle its pause screen. StartShoot,
 * IncreaseShots and ShowLevel are coroutines that share power, tempinput, wait, shots and
 * gamestate with Update, so a shot or a level banner spans several frames.
 */
using System.Collections;
using System;
using System.Timers;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class GUIScript:MonoBehaviour{
	 public	 float originalWidth=1280;
	 public	 float originalHeight=720;
		private Vector3 scale;
	 /// <summary>
	 /// Dart power. It rises or falls by 0.35 per frame while no shot is running and turns around
	 /// past 10 or below 0, so it stays roughly between -0.35 and 10.15. Mathf.RoundToInt therefore
	 /// gives 0 to 10, which indexes the 11 anzeige textures.
	 /// </summary>
	 public	 float power;
	 public	 int powertemp;
	 /// <summary>
	 /// The code also uses 6 for the pause screen of the game and 7 for the pause screen of the
	 /// dart mode.
	 /// </summary>
	 public	 int gamestate;//0=menu , 1=Tutorial, 2=Info, 3=game,4=dart,5=level
	 public	 int lifes=5;
	 public	 int score;
	 public	 Transform spawner;
	 /// <summary>
	 /// Score of the dart mode. It is kept apart from score and saved under its own highscore key.
	 /// </summary>
	 public	 int score4;
	 /// <summary>
	 /// Counts from 1. IncreaseShots raises it after each dart, so the round ends once it passes 9.
	 /// </summary>
	 public	 int shots=1;
	 /// <summary>
	 /// True during IncreaseShots' 1.5 s delay, which blocks the next dart.
	 /// </summary>
	 public	 bool wait;
	 public	 Transform scheibe;
	 public	 Transform menu;
	 /// <summary>
	 /// tempposition, temprotation and temptransform hold the gazed-at menu button and its original
	 /// pose, so the button can be put back after it is pulled toward the viewer.
	 /// </summary>
	 public	 Vector3 tempposition;
	 public	 Transform inapp;
	 public	 Quaternion temprotation;
	 public	 Transform temptransform;
	 /// <summary>
	 /// True while the gaze ray is on a menu button, so the button is recorded and moved only once.
	 /// </summary>
	 public	 bool treffer;
	 public	 Transform shoot;
	 public	 float temprot;
	 public	 bool unlocked;
	 /// <summary>
	 /// The purchase flag read from OpenIABTest on the previous frame.
	 /// </summary>
	 public	 bool tempunlocked;
	 public	 Animator anim;
	 public	 Transform schleuder;
	 public	 Transform schleuderstein;
	 public	 Transform music;
	 public	 Transform oceansounds;
	 /// <summary>
	 /// While true and not unlocked, the menu shows the discount countdown.
	 /// </summary>
	 public	 bool tempdiscount=true;
	 public	 bool start=true;

	 public	 float startmagnet;
	 public	 bool input;//Input for Dart/Start
	 public	 bool backtemp=false;
	 /// <summary>
	 /// Set when a shot starts and cleared at the end of StartShoot, 0.8 s later. It blocks
	 /// overlapping shots and freezes the power swing.
	 /// </summary>
	 public	 bool tempinput;//Wait for ShootAnim
	 public	 bool powerinput;//Power +-
	 public	 bool downcounting=true;
	 public	 int counterinput=0;
	 /// <summary>
	 /// Cleared on any frame without input, so one action fires only once across consecutive input
	 /// frames.
	 /// </summary>
	 public	 bool gotinput;//Input for Dart/Start
	 public	 bool back=false;
	 /// <summary>
	 /// One texture per rounded power value, from 0 to 10.
	 /// </summary>
	 public	 Texture2D[] anzeige=new Texture2D[11];
	 public	 Transform title;
	 public	 Transform infoObj;
	 public	 Transform tutObj;
	 public	 Transform scoreObj;
	 public	 Transform gameObj;
	 public	 Transform dartObj;
	 public	 Transform pauseObj;
	 public	 Transform arrow;
	 public	 Transform dartScoreObj;
	 public	 Transform dartShotsObj;
	 public	 Transform dartPowerObj;
	 public	 Transform highscoreObj;
	 public	 Transform levelObj;
	 public	 Transform highscoreScore;
	 public	 Transform highscoreBest;
	 /// <summary>
	 /// Heart icons. The first lifes of them are shown during the game.
	 /// </summary>
	 public	 Transform[] herzen=new Transform[5];

	 public	 Transform discount;
	 public	 Transform normalDart;
	 public	 Transform timer;
	 /// <summary>
	 /// First-run time, restored from the "Time" preference. The discount countdown is measured
	 /// from it.
	 /// </summary>
	 public	 DateTime temptimer;
	 
	 /// <summary>
	 /// Saves the first launch time once, as a DateTime.ToBinary string, and reads it back on every
	 /// launch. A sleepTimeout of -1 keeps the screen awake.
	 /// </summary>
	 public IEnumerator Start(){
    if(!PlayerPrefs.HasKey("Time"))PlayerPrefs.SetString("Time",DateTime.Now.ToBinary().ToString());
     long temptimer1 = Convert.ToInt64(PlayerPrefs.GetString("Time"));
   temptimer = DateTime.FromBinary(temptimer1);
		 Screen.sleepTimeout = -1;
		 ImmersiveMode.AddCurrentActivity();
		 // The title stays visible for these 1.5 s before the menu becomes active.
		 yield return new WaitForSeconds(1.5f);
		 	Vector3 spawnerAngles=spawner.transform.eulerAngles;
		 	// Turns the spawner to 160 degrees of yaw past this object's yaw.
		 	spawnerAngles.y=transform.eulerAngles.y+160;
		 	spawner.transform.eulerAngles=spawnerAngles;
	  	 title.gameObject.active=false;
	  	 gamestate=0;
		 start=false;
		 anim=(Animator)schleuder.gameObject.GetComponent("Animator");
		// A stored "Abs" of 1 counts as unlocked. Otherwise an expired discount swaps the discount
		// button for the normal dart button.
		if(PlayerPrefs.GetInt("Abs")==1)
		{
			Unlocked();
		}
		else if(PlayerPrefs.GetInt("DiscountOver")==1)
		{
			unlocked=false;
		tempdiscount=false;
		discount.gameObject.active=false;
			normalDart.gameObject.active=true;
			timer.gameObject.active=false;
		}
		 
		 ((OpenIABTest)inapp.GetComponent("OpenIABTest")).Initialize();
	 }
	 
	 /// <summary>
	 /// Marks the dart mode as unlocked and hides all three purchase objects: the discount button,
	 /// the normal button and the timer.
	 /// </summary>
	 public void Unlocked(){ 
		 unlocked=true;
		discount.gameObject.active=false;
		normalDart.gameObject.active=false;
		timer.gameObject.active=false;
		
	 }
	 
	 public void Update(){
		// When the purchase flag copied last frame differs from unlocked, Unlocked is called.
		// Otherwise the current OpenIABTest flag is copied, so a change takes effect one frame
		// later.
		if(tempunlocked!=unlocked)
		{
			Unlocked(); 
		}	
		else tempunlocked=((OpenIABTest)inapp.GetComponent("OpenIABTest")).unlocked;
	
	
		if(Cardboard.SDK.Triggered)input=true;
		else if(Input.GetKeyUp(KeyCode.Space)) input=true;
		else {input=false;gotinput=false;}
		// back is cleared each frame, so a tilt counts only on the frame it is reported.
		back=false;
		if(Cardboard.SDK.Tilted)back=true;
		backtemp=false;
		if(Input.GetKeyUp(KeyCode.Escape))Debug.Log("BACK");
		switch (gamestate){
			case 0:

			 	 RaycastHit hit=new RaycastHit();
			// Countdown from the first-run time. For example, 3 min 20 s elapsed shows "26m 40s".
			// After more than 29 total minutes the end of the discount is stored as DiscountOver,
			// so it persists across launches.
			if(!unlocked &&  tempdiscount)
			{
			TimeSpan tempTimeSpan=DateTime.Now.Subtract(temptimer);
				((TextMesh)timer.gameObject.GetComponent("TextMesh")).text=""+(29-tempTimeSpan.Minutes)+"m "+(60-tempTimeSpan.Seconds)+"s";
				if(tempTimeSpan.TotalMinutes>29)
				{
					PlayerPrefs.SetInt("DiscountOver",1);
					tempdiscount=false;
					timer.gameObject.active=false;
			 		discount.gameObject.active=false;
					normalDart.gameObject.active=true;
				
				}
			}
			// Casts a gaze ray 50 units along this object's forward axis to find a tagged menu
			// button.
			if(Physics.Raycast(this.transform.position,this.transform.forward,out hit,50)){
				if( hit.transform.tag=="play" ||  hit.transform.tag=="info" || hit.transform.tag=="tutorial" || hit.transform.tag=="exit"  || hit.transform.tag=="dart"){
					if(!treffer || temptransform==null){
						treffer=true;
						tempposition= hit.transform.position;
						temprotation= hit.transform.rotation;
						temptransform = hit.transform;
						 // Pulls the button 3 units back along the gaze toward the viewer as a
						 // highlight.
						 hit.transform.position= hit.transform.position-this.transform.forward*3;
					}
					// Acts on the stored temptransform rather than the current hit. Each action
					// puts the button back and clears temptransform, so the next gaze records it
					// again.
					switch(temptransform.tag){
						// Starts the game. It swaps menu music for ocean sound, moves this object
						// to local origin, and enables the spawner, the slingshot and the game UI.
						case "play":
							if(input && !gotinput){
								Handheld.Vibrate();
								music.GetComponent<AudioSource>().enabled=false;
								oceansounds.GetComponent<AudioSource>().enabled=true;
								gotinput=true;
								if(GoogleAnalytics.instance)GoogleAnalytics.instance.LogScreen("Game");
								menu.gameObject.active=false;
								this.transform.localPosition=new Vector3(0,0,0);
								schleuder.gameObject.active=true;
								((EnemieSpawner)spawner.gameObject.GetComponent("EnemieSpawner")).enabled=true;
								gameObj.gameObject.active=true;
								arrow.gameObject.active=true;
								temptransform.position = tempposition;
								temptransform.rotation = temprotation;
								temptransform = null;
								gamestate=3;
							}
						break;
						case "dart":
							if(input && !gotinput){
								// Enters the dart mode only when "Abs" is 1. Otherwise it starts
								// the discounted purchase while the discount runs, or the normal
								// purchase after it ends.
								if(PlayerPrefs.GetInt("Abs")==1)
								{
								Handheld.Vibrate();
								music.GetComponent<AudioSource>().enabled=false;
								oceansounds.GetComponent<AudioSource>().enabled=true;
								gotinput=true;
								if(GoogleAnalytics.instance)GoogleAnalytics.instance.LogScreen("Dart");
								menu.gameObject.active=false;
								this.transform.localPosition=new Vector3(0,0,0);								schleuder.gameObject.active=true;
								dartObj.gameObject.active=true;
								scheibe.gameObject.active=true;
								temptransform.position = tempposition;
								temptransform.rotation = temprotation;
								temptransform = null;
								gamestate=4;
								}
							else if(PlayerPrefs.GetInt("DiscountOver")==0)
							{
							((OpenIABTest)inapp.GetComponent("OpenIABTest")).Discount();
							}
							else if(PlayerPrefs.GetInt("DiscountOver")==1)
							{
							((OpenIABTest)inapp.GetComponent("OpenIABTest")).Buy();
							}
							}
						break;
						case "info":
							if(input && !gotinput){
								Handheld.Vibrate();
								input=false;
								if(GoogleAnalytics.instance)GoogleAnalytics.instance.LogScreen("Info");
								gotinput=true;
								menu.gameObject.active=false;
								temptransform.position = tempposition;
								temptransform.rotation = temprotation;
								temptransform = null;
								infoObj.gameObject.active=true;
								gamestate=2;
							}
						break;
						case "tutorial":
							if(input && !gotinput){
								Handheld.Vibrate();
								menu.gameObject.active=false;
								tutObj.gameObject.active=true;
								input=false;
								
								temptransform.position = tempposition;
								temptransform.rotation = temprotation;
								temptransform = null;
								if(GoogleAnalytics.instance)GoogleAnalytics.instance.LogScreen("Tutorial");
								gotinput=true;
								gamestate=1;
							}
						break;
						case "exit":
							if(input && !gotinput){
								 Application.Quit();
							}
						break;
					}
				} 
			}
			else {
				// The gaze has left every button, so the highlighted one returns to its recorded
				// pose.
				treffer=false;
				if(temptransform!=null){
				 temptransform.position = tempposition;
				 temptransform.rotation = temprotation;
				 temptransform = null;
				}
			}
			break;
			// The tutorial (1) and info (2) screens only wait for back, which returns to the menu.
			case 1:
				if(back){
					Handheld.Vibrate();
					back=false;
					if(GoogleAnalytics.instance)GoogleAnalytics.instance.LogScreen("Main Menu");
					menu.gameObject.active=true;
					tutObj.gameObject.active=false;
					gamestate=0;
				}
			break;
			case 2:
				if(back){
					Handheld.Vibrate();
				back=false;
					if(GoogleAnalytics.instance)GoogleAnalytics.instance.LogScreen("Main Menu");
					infoObj.gameObject.active=false;
					menu.gameObject.active=true;
					gamestate=0;
				}
			break;
			case 3:
					// Runs every frame of the game-over screen. On the first frame a better score
					// is saved and "New Highscore!" is shown. From the next frame the score equals
					// the saved value, so the else branch shows "Highscore: " with it.
					if(lifes<1){
						gameObj.gameObject.active=false;
						arrow.gameObject.active=false;
						highscoreObj.gameObject.active=true;
						((Text)highscoreScore.GetComponent("Text")).text=""+score;
						if(score>PlayerPrefs.GetInt("heighScore")){
							((Text)highscoreBest.GetComponent("Text")).text="New Highscore!";
							PlayerPrefs.SetInt("heighScore",score);
						}
						else ((Text)highscoreBest.GetComponent("Text")).text="Highscore: "+PlayerPrefs.GetInt("heighScore");
						// Restarts in place. It resets lives to 5 and score to 0, clears enemies
						// and sets the spawner's nextenemy back to 5.
						if(input && !gotinput){	
							Handheld.Vibrate();
							input=false;
							gotinput=true;
							gamestate=3;
							lifes=5;
							score=0;
							gameObj.gameObject.active=true;
							arrow.gameObject.active=true;
							highscoreObj.gameObject.active=false;
						((EnemieSpawner)spawner.gameObject.GetComponent("EnemieSpawner")).DestroyAll();
						((EnemieSpawner)spawner.gameObject.GetComponent("EnemieSpawner")).enabled=true;
						((EnemieSpawner)spawner.gameObject.GetComponent("EnemieSpawner")).nextenemy=5;
						}
						if(back == true){
							Handheld.Vibrate();
							back=false;
							pauseObj.gameObject.active=false;
							Time.timeScale=1;
							if(GoogleAnalytics.instance)GoogleAnalytics.instance.LogScreen("Main Menu");
							lifes=5;
							music.GetComponent<AudioSource>().enabled=true;
							oceansounds.GetComponent<AudioSource>().enabled=false;
							score=0;
							((EnemieSpawner)spawner.gameObject.GetComponent("EnemieSpawner")).DestroyAll();
							((EnemieSpawner)spawner.gameObject.GetComponent("EnemieSpawner")).nextenemy=5;
							((EnemieSpawner)spawner.gameObject.GetComponent("EnemieSpawner")).enabled=false;
							
							// Local position (0,6,0) is where this object sits for the menu. Every
							// return to the menu sets it.
							this.transform.localPosition=new Vector3(0,6,0);
							schleuder.gameObject.active=false;
							menu.gameObject.active=true;
							gameObj.gameObject.active=false;
							arrow.gameObject.active=false;
							highscoreObj.gameObject.active=false;
							gamestate=0;
						}
					}
					else {
						((Text)scoreObj.GetComponent("Text")).text=""+score;
						// Hides all five hearts, then shows one per remaining life. For example,
						// lifes 3 shows herzen[0] to herzen[2].
						for(int z=0;z<5;z++)herzen[z].gameObject.active=false;
						for(int y=0;y<lifes;y++){
							herzen[y].gameObject.active=true;
						}
						if(input && !tempinput){
							tempinput=true;
							// The game mode shoots with a fixed power of 8, unlike the dart mode.
							StartCoroutine(StartShoot(8));
						}
						if(back){
							Handheld.Vibrate();
							// A timeScale of 0 also stalls the WaitForSeconds in running
							// coroutines until the pause ends.
							Time.timeScale=0;
							Debug.Log("GAMEEXIT");
						gamestate=6;
						backtemp=true;
						gameObj.gameObject.active=false;
						pauseObj.gameObject.active=true;
						}
					}
					break;
			case 4:
					// For example, after the ninth dart IncreaseShots raises shots from 9 to 10,
					// and the results screen is shown.
					if(shots>9){
						dartObj.gameObject.active=false;
						highscoreObj.gameObject.active=true;
						((Text)highscoreScore.GetComponent("Text")).text=""+score4;
						if(score4>PlayerPrefs.GetInt("heighScore4")){
							((Text)highscoreBest.GetComponent("Text")).text="New Highscore!";
							PlayerPrefs.SetInt("heighScore4",score4);
						}
						else ((Text)highscoreBest.GetComponent("Text")).text="Highscore: "+PlayerPrefs.GetInt("heighScore4");
						if(input && !gotinput){
							Handheld.Vibrate();
							input=false;
							gotinput=true;
							gamestate=4;
							shots=1;
							score4=0;
							// Puts the target back at its starting spot for a new round.
							scheibe.transform.localPosition=new Vector3(0,3,-20);
							scheibe.gameObject.active=true;
							dartObj.gameObject.active=true;
							highscoreObj.gameObject.active=false;
						}
						
						if(back == true){
							Handheld.Vibrate();
							back=false;
							pauseObj.gameObject.active=false;
							gamestate=0;
							Time.timeScale=1;
							if(GoogleAnalytics.instance)GoogleAnalytics.instance.LogScreen("Main Menu");
							shots=1;
							scheibe.transform.localPosition=new Vector3(0,3,-20);
							music.GetComponent<AudioSource>().enabled=true;
							oceansounds.GetComponent<AudioSource>().enabled=false;
							score4=0;
							dartObj.gameObject.active=false;
							highscoreObj.gameObject.active=false;
							scheibe.gameObject.active=false;
							schleuder.gameObject.active=false;
							this.transform.localPosition=new Vector3(0,6,0);
							menu.gameObject.active=true;
						}
					}
			else {
				((Text)dartScoreObj.GetComponent("Text")).text=""+score4;
				((Text)dartShotsObj.GetComponent("Text")).text=""+shots+"/9";
				((RawImage)dartPowerObj.GetComponent("RawImage")).texture=anzeige[Mathf.RoundToInt(power)];
				//Power anzeigen
				if(back){
					Handheld.Vibrate();
					Time.timeScale=0;
					dartObj.gameObject.active=false;
					pauseObj.gameObject.active=true;
					backtemp=true;
					gamestate=7;
						}
						
				// The power meter swings only while no shot is running. StartShoot sets it to 0
				// and makes it count up again.
				if(!tempinput){
				if(power>10)downcounting=true; else if(power<0)downcounting=false;
				
				if(!downcounting)power=power+0.35f;
				else power=power-0.35f;
				}
				
				// Needs both wait and tempinput to be false. Because IncreaseShots holds wait for
				// 1.5 s and StartShoot lasts 0.8 s, darts are at least 1.5 s apart.
				if(!wait && input && !tempinput){
					tempinput=true;
					StartCoroutine(IncreaseShots());
					schleuderstein.gameObject.active=true;
					StartCoroutine(StartShoot((int)power));
				
				}	
				
			}
			break;
			// Pause screen of the game. Input resumes at gamestate 3. Back resets the game state
			// and returns to the menu, as the game-over back branch does.
			case 6:
			if(input && !gotinput){
					Handheld.Vibrate();
					Time.timeScale=1;
					gamestate=3;
					gameObj.gameObject.active=true;
					pauseObj.gameObject.active=false;
				}
					if(back){
					Handheld.Vibrate();
				back=false;
						Debug.Log("PAUSEEXIT");
					pauseObj.gameObject.active=false;
							Time.timeScale=1;
							if(GoogleAnalytics.instance)GoogleAnalytics.instance.LogScreen("Main Menu");
							lifes=5;
							music.GetComponent<AudioSource>().enabled=true;
							oceansounds.GetComponent<AudioSource>().enabled=false;
							score=0;
							((EnemieSpawner)spawner.gameObject.GetComponent("EnemieSpawner")).DestroyAll();
							((EnemieSpawner)spawner.gameObject.GetComponent("EnemieSpawner")).nextenemy=5;
							((EnemieSpawner)spawner.gameObject.GetComponent("EnemieSpawner")).enabled=false;
							

							this.transform.localPosition=new Vector3(0,6,0);
							schleuder.gameObject.active=false;
							menu.gameObject.active=true;
							gameObj.gameObject.active=false;
							arrow.gameObject.active=false;
							highscoreObj.gameObject.active=false;
							gamestate=0;
						}
			break;
			// Pause screen of the dart mode. Input resumes at gamestate 4. Back resets shots,
			// score4 and the target and returns to the menu.
			case 7:
						if(input && !gotinput){
							Handheld.Vibrate();
							Time.timeScale=1;
							gamestate=4;
							dartObj.gameObject.active=true;
						pauseObj.gameObject.active=false;
					}
						if(back && !backtemp){
								Handheld.Vibrate();
						back=false;
							pauseObj.gameObject.active=false;
							gamestate=0;
							Time.timeScale=1;
							if(GoogleAnalytics.instance)GoogleAnalytics.instance.LogScreen("Main Menu");
							shots=1;
							scheibe.transform.localPosition=new Vector3(0,3,-20);
							music.GetComponent<AudioSource>().enabled=true;
							oceansounds.GetComponent<AudioSource>().enabled=false;
							score4=0;
							dartObj.gameObject.active=false;
							highscoreObj.gameObject.active=false;
							scheibe.gameObject.active=false;
							schleuder.gameObject.active=false;
							this.transform.localPosition=new Vector3(0,6,0);
							menu.gameObject.active=true;
						}
			break;
			}
	 }
	
	 /// <summary>
	 /// Counts a dart after 1.5 s. When shots reaches 4 or 7, the target's ScoreKeeper levels up
	 /// and the level banner is shown. For example, the third dart raises shots from 3 to 4 and
	 /// shows "Level 2".
	 /// </summary>
	 public IEnumerator IncreaseShots(){
		wait=true;
		yield return new WaitForSeconds(1.5f);
		shots++;
		if(shots==4 || shots==7){
			((ScoreKeeper)scheibe.gameObject.GetComponent("ScoreKeeper")).LevelUp();
			StartCoroutine(ShowLevel());
		}
		wait=false;
		
		
	}
	
	 /// <summary>
	 /// Plays the shoot animation and fires the Shooter with the given power while the stone is
	 /// hidden. After 0.4 s the animation flag is cleared, and after 0.4 s more the stone returns,
	 /// power is zeroed and tempinput is released.
	 /// </summary>
	 public IEnumerator StartShoot(int power1){
				anim.SetBool("Shoot", true);
				schleuderstein.gameObject.active=false;
				((Shooter)shoot.gameObject.GetComponent("Shooter")).Shoot(power1);
				downcounting=false;
				Handheld.Vibrate();
				yield return new WaitForSeconds(0.4f);
				anim.SetBool("Shoot", false);
				yield return new WaitForSeconds(0.4f);
				schleuderstein.gameObject.active=true;
				power=0;
				 tempinput=false;
	 }
	 
	  /// <summary>
	  /// gamestate 5 has no case in Update, so input and back are ignored for the 2 s banner. The
	  /// dart objects are hidden during it and restored at gamestate 4.
	  /// </summary>
	  public IEnumerator ShowLevel(){
		gamestate=5;
		scheibe.gameObject.active=false;
		schleuder.gameObject.active=false;
		dartObj.gameObject.active=false;
		levelObj.gameObject.active=true;
		if(shots==4)
		((Text)levelObj.GetComponent("Text")).text="Level 2";
		else if(shots==7)
		((Text)levelObj.GetComponent("Text")).text="Level 3";
		yield return new WaitForSeconds(2);
		gamestate=4;
		scheibe.gameObject.active=true;
		dartObj.gameObject.active=true;
		levelObj.gameObject.active=false;
		schleuder.gameObject.active=true;
		
	}
	}
