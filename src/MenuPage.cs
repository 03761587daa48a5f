/*
 * Builds the main menu page and reacts to its buttons. OnInit places the sound, feedback, rank and
 * icon controls and the play, highscore and more buttons on the page. It hides the feedback button
 * unless the InAdShow flag is set, and gives each of the three main buttons an image-text label.
 * OnShow acts only on its first call: it registers the mouse-up handlers, shows either a rate
 * prompt or a recommended-app popup, and shows floating ads. Each handler plays the button sound
 * before it acts, and Dispose and OnDestroy tie cleanup to the object's destruction.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Fonts;
using Welrotec.Core.Events;
using Welrotec.Core.Display;
public class MenuPage : PageInterface {

	public TweenButton RankBtn, FeedBackBtn, SoundBtn;
	public GameObject SoundX;
	public SimpleButton PlayButton;
	public
	DisplayObjectContainer PlayTxt;
	public SimpleButton MoreButton;
	public
	DisplayObjectContainer MoreTxt;
	public SimpleButton HighButton;
	public
	DisplayObjectContainer HighTxt;
	public DisplayObject Icon;
	public void OnInit (int PAGE_INDEX)
	{
		base.OnInit (PAGE_INDEX);

		// SoundX is visible exactly when sound is off.
		SoundX.SetActive (!GameData.getInstance ().sound);

		// Debug builds force InAdShow to 1, so the feedback button stays visible.
		if (GameData.IsDebug) {
			GameData.getInstance ().InAdShow = 1;
		}

		if (GameData.getInstance ().InAdShow == 0) {
			FeedBackBtn.gameObject.SetActive (false);
		}
		addChild (SoundBtn, false);
		addChild (FeedBackBtn, false);
		addChild (RankBtn, false);
		addChild (Icon, false);
		// Shifts the icon by half of clip_flash_height.
		Icon.y -= ScreenAdaptation.clip_flash_height / 2f;
		addChildAdapte (PlayButton, false);
		addChildAdapte (HighButton, false);
		// When LeaderBoardType is "Fish", the more button is hidden and the play button is moved
		// 50 units along y instead.
		if (!GameData.getInstance ().LeaderBoardType.Equals ("Fish")) {
			addChildAdapte (MoreButton, false);
		} else{
			MoreButton.visible=false;
			PlayButton.y+=50;
		}

		{
			// Each of the three label blocks takes a new "Font" instance from the stage, parents
			// it to a text container, and then initializes it with the same font and layout
			// config. Only the container and the text differ between blocks.
			ImageText imt;
			imt = stage.GetInstantiateObject ("Font")as ImageText;
			PlayTxt.addChild (imt, true);
			Hashtable Config = new Hashtable { {"offY",-14f},{"fontWidth",17f}, {"sortLayer","GroundLayer"}, {"sortId",3},{"align",ImageText.alignCenter} };
			imt.Init ("font1", "play game", Config);
		}
		{
			ImageText imt;
			imt = stage.GetInstantiateObject ("Font")as ImageText;
			MoreTxt.addChild (imt, true);
			Hashtable Config = new Hashtable { {"offY",-14f},{"fontWidth",17f}, {"sortLayer","GroundLayer"}, {"sortId",3},{"align",ImageText.alignCenter} };
			imt.Init ("font1", "more game", Config);
		}
		{
			ImageText imt;
			imt = stage.GetInstantiateObject ("Font")as ImageText;
			HighTxt.addChild (imt, true);
			Hashtable Config = new Hashtable { {"offY",-14f},{"fontWidth",17f}, {"sortLayer","GroundLayer"}, {"sortId",3},{"align",ImageText.alignCenter} };
			imt.Init ("font1", "highscore", Config);
		}
	}

	public void OnShow (Hashtable Para)
	{
		// The init flag makes later OnShow calls do nothing, so listeners are never registered
		// twice.
		if (!init) {
			PageName = "MenuPage";
			init = true;
			base.OnShow (Para);
			FeedBackBtn.addEventListener(MouseEvent.MOUSE_UP,FeedBackHandle);
			SoundBtn.addEventListener(MouseEvent.MOUSE_UP,SoundBtnHandle);
			RankBtn.addEventListener(MouseEvent.MOUSE_UP,RankHandle);
			PlayButton.addEventListener(MouseEvent.MOUSE_UP,PlayHandle);
			MoreButton.addEventListener(MouseEvent.MOUSE_UP,MoreHandle);
			HighButton.addEventListener(MouseEvent.MOUSE_UP,HighHandle);

			{


				// The integer Range excludes its upper bound, so r is 0 to 9. Values 0 to 3 (4 of
				// 10, 40%) show the rate popup, and the other 6 show the recommended app.
				int r=Random.Range(0,10);

				if(r<4)
				{
					root.ShowPopUpRate(false);
				}else
				{
					root.showTuijianApp(false);
				}




			}
			stage.FlowAdsObject.ShowFlowAds(70f, 50f);
		}
		
		
	}

	public void SoundBtnHandle ()
	{
		Sound.PlaySound (GameConfig.ButtonClip, 1f, 0f, 0f);
		// Flips the stored flag, syncs the overlay, and then runs the inherited SoundSelectHandle.
		GameData.getInstance ().sound = !GameData.getInstance ().sound;
		SoundX.SetActive (!GameData.getInstance ().sound);
		SoundSelectHandle ();
	}




	public void RankHandle ()
	{
		Sound.PlaySound (GameConfig.ButtonClip, 1f, 0f, 0f);
		GameData.getInstance ().ShowLeaderBoard ();
	}
	public void MoreHandle ()
	{
		Sound.PlaySound (GameConfig.ButtonClip, 1f, 0f, 0f);
		GameData.getInstance ().ShowMoreGame ();
	}
	public void PlayHandle ()
	{
		Sound.PlaySound (GameConfig.ButtonClip, 1f, 0f, 0f);
		stage.GoToPage (GameConfig.MAIN_INDEX);
	}

	public void HighHandle ()
	{
		Sound.PlaySound (GameConfig.ButtonClip, 1f, 0f, 0f);
		stage.GoToPage (GameConfig.HIGH_INDEX);
	}

	public void Dispose(){
		// Listeners are cleared before the base cleanup and before the GameObject is destroyed.
		clearEvents();
		base.Dispose();
		Destroy(gameObject);
	}

	void OnDestroy(){
		// Runs Dispose only if the deleted flag is still false, so destruction started elsewhere
		// also cleans up.
		if(!deleted){
			Dispose();
		}
	}
	
}
