// The host's part of the two scenes: builds their objects as the scene files would, and registers
// them under the names that the scripts load. Art and sound are blank placeholders.
using System.Linq;
using UnityEngine;
using PathologicalGames;

public static class Scenes
{
	static string D (string text) => EncryptManager.getInstance ().decode (text);

	public static readonly string LevelList = D ("ETIWNjQ4DjIMNjs=");
	public static readonly string Play = D ("DzYTPQ==");

	public static void Register ()
	{
		Application.RegisterScene (LevelList, BuildLevelList);
		Application.RegisterScene (Play, BuildPlay);
	}

	static GameObject Obj (string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject (name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive (active);
		return go;
	}

	static UILabel Label (string name, GameObject parent, bool active = true) => Obj (name, parent, active).AddComponent<UILabel> ();

	static GameObject Button (string name, GameObject parent, System.Action onClick, bool clickable = true)
	{
		GameObject go = Obj (name, parent);
		go.AddComponent<BoxCollider> ().enabled = clickable;
		if (onClick != null) go.AddComponent<UIButton> ().onClick.Add (onClick);
		return go;
	}

	static void BuildLevelList ()
	{
		// Holds the prefab templates; inactive, so they never run.
		GameObject prefabs = Obj ("Prefabs", null, false);
		Obj ("Camera").AddComponent<Camera> ();
		SelectLevelScene scene = Obj ("SelectLevelScene").AddComponent<SelectLevelScene> ();
		scene.panelBG = Obj ("PanelBG").AddComponent<UIPanel> ();

		GetListLevel list = Obj ("GetListLevel").AddComponent<GetListLevel> ();
		list.listLevel = Obj ("ListLevel");
		for (int i = 1; i <= 110; i++) Obj ("Slot" + i, list.listLevel).AddComponent<UISprite> ();
		list.levelItem = LevelItem ("LevelItem", prefabs);
		list.levelBossItem = LevelItem ("LevelBossItem", prefabs);
		list.scrollBar = Obj ("ScrollBar").AddComponent<UIScrollBar> ();

		SelectLevelButton back = Obj ("SelectLevelButton").AddComponent<SelectLevelButton> ();
		Button ("Back", null, back.ButtonBack);
	}

	static GameObject LevelItem (string name, GameObject prefabs)
	{
		GameObject item = Button (name, prefabs, null);
		item.AddComponent<UISprite> ().spriteName = name;
		LevelItemObj obj = item.AddComponent<LevelItemObj> ();
		obj.lNumLevel = Label ("NumLevel", item);
		obj.objLock = Obj ("Lock", item);
		obj.objLock.AddComponent<UISprite> ();
		return item;
	}

	static void BuildPlay ()
	{
		GameObject prefabs = Obj ("Prefabs", null, false);
		GameObject camera = Obj ("Camera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<tk2dCamera> ();

		ReloadPlayer reload = Obj ("ReloadPlayer").AddComponent<ReloadPlayer> ();
		reload.tk2dCameraMain = camera.GetComponent<tk2dCamera> ();
		reload.gameObject.AddComponent<BoxCollider> ();

		Obj ("Background").AddComponent<Scale> ();

		MainScene main = Obj ("MainScene").AddComponent<MainScene> ();
		main.reloadPlayer = reload;
		main.lnumLifePlayer = Label ("LifePlayer", null);
		main.lnumCombo = Label ("Combo", null);
		main.lnumScore = Label ("Score", null);
		main.textComboBullet = Obj ("ComboBanner", null, false);
		GameObject[] ships = Enumerable.Range (1, 6).Select (i => Ship ("Player" + i, i, prefabs)).ToArray ();
		main.player1Prefab = ships [0];
		main.player2Prefab = ships [1];
		main.player3Prefab = ships [2];
		main.player4Prefab = ships [3];
		main.player5Prefab = ships [4];
		main.player6Prefab = ships [5];
		Button ("Pause", null, main.ButtonPause);

		// Pause popup.
		main.popupPause = Obj ("PopupPause", null, false);
		PopupPause pause = main.popupPause.AddComponent<PopupPause> ();
		pause.lNumLevel = Label ("PauseLevel", main.popupPause);
		Button ("Resume", main.popupPause, pause.Resume);
		Button ("Reset", main.popupPause, pause.Reset);
		Button ("Levels", main.popupPause, pause.BackListLevel);

		// Win popup: its buttons become clickable when their panels' scale tweens end.
		main.popupWin = Obj ("PopupWin", null, false);
		PopupGameWin win = main.popupWin.AddComponent<PopupGameWin> ();
		main.popupWin.AddComponent<TweenScale> ().onFinished.Add (win.FinishPopupWin);
		win.lScoreBonus = Label ("ScoreBonus", main.popupWin, false);
		win.lTotalScore = Label ("TotalScore", main.popupWin);
		win.lHighScore = Label ("HighScore", main.popupWin);
		TweenScale high = win.lHighScore.gameObject.AddComponent<TweenScale> ();
		high.enabled = false;
		high.onFinished.Add (win.FinishHighScore);
		win.panelBtnNext = Panel ("PanelNext", "Next", main.popupWin, win.NextLevel, win);
		win.panelBtnReset = Panel ("PanelReset", "Replay", main.popupWin, win.ButtonReset, win);
		win.panelBtnLevel = Panel ("PanelLevel", "Levels", main.popupWin, win.BackListLevel, win);
		win.sNewHigh = Obj ("NewHigh", main.popupWin, false);
		win.fade = Obj ("Fade", main.popupWin);
		win.fade.AddComponent<UISprite> ().enabled = false;

		// Lose popup.
		main.popupLose = Obj ("PopupLose", null, false);
		PopupGameLose lose = main.popupLose.AddComponent<PopupGameLose> ();
		main.popupLose.AddComponent<TweenScale> ().onFinished.Add (lose.OnFinishPopup);
		lose.lScore = Label ("LoseScore", main.popupLose);
		lose.lHighScore = Label ("LoseHighScore", main.popupLose);
		lose.btnBonus = Button ("Bonus", main.popupLose, lose.RequestUnityAds);
		Button ("Retry", main.popupLose, lose.ButtonRetry);
		Button ("Levels", main.popupLose, lose.BackListLevel);

		// The wave: four kinds of enemy, each dropping its own item.
		main.getLevelManager = Obj ("LevelManager").AddComponent<LevelManager> ();
		TypeItemRotate[] kinds = { TypeItemRotate.bullet, TypeItemRotate.live, TypeItemRotate.shieldLeft, TypeItemRotate.combo };
		main.getLevelManager.enemyPrefabs = kinds.Select ((k, i) => Enemy ("Enemy" + (i + 1), Item ("Item" + k, k, prefabs), prefabs)).ToArray ();
		main.getLevelManager.enemyPrefabs [0].AddComponent<UISprite> ().spriteName = D ("IDIbOAh9");
		main.getLevelManager.enemyPrefabs [0].AddComponent<ChangeSpriteBreak> ().timeDelay = 1;

		main.getLevelBoss = Obj ("LevelBoss").AddComponent<LevelBoss> ();
		main.getLevelBoss.bossPrefab = Obj ("Boss", prefabs);
		main.getLevelBoss.bossPrefab.tag = D ("IDgJIA==");
		main.getLevelBoss.bossPrefab.AddComponent<Collider2D> ().size = 1;

		// The pool, with the effects and bullets that the scripts spawn by these names.
		SpawnPool pool = PoolManager.Pools [D ("EjgVPyQ=")] = new SpawnPool ();
		foreach (string name in new [] { "BzEcNjQ4HRIUNjo1Bj4fYQ==", "BzEcNjQ4HQMIOjApMAcWMi4pMHo4JjsgJyM=", "BzEcNjQ4HQMIOjApMB4ONjo=", "BzEcNjQ4HQcWMi4pMBMTNg==" }) {
			EffectManager effect = Obj (D (name), prefabs).AddComponent<EffectManager> ();
			effect.typeEffect = TypeEffect.HIDEEFFECT;
			effect.timeDestroy = 0.5f;
			pool.prefabs [effect.name] = effect.transform;
		}
		foreach (string name in new [] { "ICIWPzI4BzkfPi59", "ICIWPzI4BzkfPi55", "ICIWPzI4BzkfPi5/" }) {
			GameObject bullet = Obj (D (name), prefabs);
			bullet.tag = D ("ICIWPzI4BzkfPi4=");
			bullet.AddComponent<BulletEnemy> ();
			bullet.AddComponent<Collider2D> ().size = 0.1f;
			pool.prefabs [bullet.name] = bullet.transform;
		}
		// nameBulletDefault is left unset, so bullet type 1 is named by the suffixes alone.
		foreach (string name in new [] { "cw==", "cA==", "cQ==", "ICIWPzI4cAgMOjggJyNL", "ICIWPzI4cAgMOjggJyNI", "ICIWPzI4cAgMOjggJyNJ", "ICIWPzI4ATgXMTg=" }) {
			GameObject bullet = Obj (D (name), prefabs);
			bullet.AddComponent<Bullet> ().power = name.StartsWith ("ICIWPzI4") ? 2 : 1;
			bullet.AddComponent<Collider2D> ().size = 0.1f;
			pool.prefabs [bullet.name] = bullet.transform;
		}
	}

	static GameObject Panel (string name, string buttonName, GameObject popup, System.Action onClick, PopupGameWin win)
	{
		GameObject panel = Obj (name, popup);
		TweenScale tween = panel.AddComponent<TweenScale> ();
		tween.enabled = false;
		tween.onFinished.Add (win.FinishScaleBtnReset);
		Button (buttonName, panel, onClick, false);
		return panel;
	}

	static GameObject Ship (string name, int index, GameObject prefabs)
	{
		GameObject ship = Obj (name, prefabs);
		PlayerController player = ship.AddComponent<PlayerController> ();
		player.indexPlayer = index;
		player.hp = 10;
		player.shieldStart = Obj ("Shield", ship);
		player.effectCombo = Obj ("EffectCombo", ship, false);
		ship.AddComponent<Collider2D> ();
		return ship;
	}

	static GameObject Enemy (string name, GameObject item, GameObject prefabs)
	{
		GameObject enemy = Obj (name, prefabs);
		enemy.tag = D ("JzkfPi4=");
		EnemyController controller = enemy.AddComponent<EnemyController> ();
		controller.hp = 3;
		controller.power = 4;
		controller.numScore = 100;
		controller.itemInEnemy = item;
		enemy.AddComponent<Collider2D> ();
		return enemy;
	}

	static GameObject Item (string name, TypeItemRotate kind, GameObject prefabs)
	{
		GameObject item = Obj (name, prefabs);
		item.tag = D ("KyMfPhIiJzoD");
		ItemInEnemyManager manager = item.AddComponent<ItemInEnemyManager> ();
		manager.typeItem = kind;
		manager.typeBullet = 2;
		item.AddComponent<RotateItem> ().typeItem = kind;
		item.AddComponent<Collider2D> ().size = 0.2f;
		return item;
	}
}
