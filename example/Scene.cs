/*
 * Builds in code the objects the game scripts expect and wires them by direct field assignment, or
 * by Host.Serialize for private fields. Build resets the host and the statics the scripts share.
 * It then creates the objects while the host is unloaded, so no Awake runs during wiring. Finally
 * it loads and runs one frame, so Awake, OnEnable, Start and a first Update have run before the
 * caller acts. Sprites get names such as card-3, so Sprite and Shown can report as text what an
 * Image shows.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part: the scene that the scripts expect, built in code with placeholder sprites, loaded
/// in a fresh host and run for its first frame.
/// </summary>
public class Scene
{
	public GameController game;

	public AnimationWin win;

	public Card card;

	public ChestsController chests;

	public DailyRewardViewController daily;

	public AnimationSubscreen submenu;

	public Camera camera;

	public Text fps;

	public static Scene Build(int screenWidth = 1080, int screenHeight = 1920)
	{
		// Reset restores the default 1080 by 1920 screen, so the requested size must be set after
		// it.
		Host.Reset();
		Screen.width = screenWidth;
		Screen.height = screenHeight;
		// Player data and statics are renewed because a previous Build in the same process leaves
		// them changed.
		PlayerController.Data = new PlayerController();
		GameController.TUTORIAL_ON = false;
		GameController.tutorialState = 0;
		GameController.gameState = GameState.IDLE;
		// Pausing and the buttons are locked, as while a spin or a pop-up is under way.
		GameController.canPause = false;
		AnimationWin.isAnimationWin = false;
		Scene scene = new Scene();
		scene.game = Make("game").AddComponent<GameController>();
		scene.game.gameBarsController = Make("bars").AddComponent<GameBarsController>();
		scene.game.paytableButton = Button("paytable");
		scene.game.pauseButton = Button("pause");

		GameObject win = Make("win");
		win.AddComponent<Image>();
		win.AddComponent<AnimationScriptItem>().frames = Sprites("win", 4);
		// One AnimationWin serves both as the job's handle and as GameController.animationWin,
		// which doubleWin activates.
		scene.win = scene.game.animationWin = win.AddComponent<AnimationWin>();
		scene.win.particleSystem = Particles("win-particles").gameObject;
		scene.win.winSound = Sound("win-sound");

		GameObject card = Make("card");
		card.transform.position = new Vector3(-2.0729167f, -3.9947917f, 0f);
		card.AddComponent<Image>();
		scene.card = card.AddComponent<Card>();
		scene.card.flipSound = Sound("flip-sound");
		scene.card.loseSound = Sound("lose-sound");
		scene.card.noWinSmile = Make("no-win").transform;
		scene.card.noWinSmile.position = new Vector3(0f, -3.4791667f, 0f);
		// The private cardSprite field gets card-0 to card-16 by reflection.
		Host.Serialize(scene.card, "cardSprite", Sprites("card", 17));

		scene.chests = Make("chests").AddComponent<ChestsController>();
		scene.chests.chests = Chests("chest", 6);
		scene.chests.openingSprites = Sprites("opening", 3);
		scene.chests.openedSprites = Sprites("opened", 5);
		scene.chests.winChestParticle = Particles("chest-particles");
		scene.chests.openSound = Sound("open-sound");
		scene.chests.winSound = Sound("chest-win-sound");
		scene.chests.loseSound = Sound("chest-lose-sound");
		scene.chests.chestWindow = Make("chest-window");
		scene.chests.background = Make("chest-background");

		scene.daily = Make("daily").AddComponent<DailyRewardViewController>();
		scene.daily.chests = Chests("day", 15);
		// The daily window gets its own arrays, with the same sprite names as the chests.
		scene.daily.openingSprites = Sprites("opening", 3);
		scene.daily.openedSprites = Sprites("opened", 5);
		scene.daily.winChestParticle = Particles("daily-particles");
		scene.daily.highlightParticle = Particles("highlight");
		scene.daily.openSound = Sound("daily-open-sound");
		scene.daily.winSound = Sound("daily-win-sound");
		scene.daily.loseSound = Sound("daily-lose-sound");
		scene.daily.chestWindow = Make("daily-window");
		scene.daily.background = Make("daily-background");
		scene.daily.dialog = Make("dialog").GetComponent<RectTransform>();

		GameObject panel = Make("submenu");
		// The panel starts at x 1080, the default screen width, and is inactive before Load. Load
		// therefore skips it, and its Awake and OnEnable first run when the submenu job calls
		// SetActive(true).
		panel.transform.position = new Vector3(1080f, 0f, 0f);
		scene.submenu = panel.AddComponent<AnimationSubscreen>();
		scene.submenu.background = Make("submenu-background").transform;
		scene.submenu.background.position = new Vector3(0f, 1920f, 0f);
		scene.submenu.background.gameObject.SetActive(false);
		panel.SetActive(false);

		GameObject camera = Make("camera");
		scene.camera = camera.AddComponent<Camera>();
		RectTransform reels = Make("reels").GetComponent<RectTransform>();
		reels.rect = new Rect(0f, 0f, 820.8f, 735f);
		// BlurCameraResizer's private resizeToThisObject is set to the reels object with its 820.8
		// by 735 rect.
		Host.Serialize(camera.AddComponent<BlurCameraResizer>(), "resizeToThisObject", reels.gameObject);

		GameObject fps = Make("fps");
		scene.fps = fps.AddComponent<Text>();
		fps.AddComponent<FpsMeter>();

		// Load must follow all wiring, since Awake and OnEnable run inside it; the Frame after it
		// runs each Start and a first Update.
		Host.Load();
		Host.Frame();
		return scene;
	}

	/// <summary>The name of the sprite that an object's Image shows.</summary>
	public static string Sprite(GameObject shown) => shown.GetComponent<Image>().sprite.name;

	/// <summary>A chest as a player sees it: its sprite, its coin label when shown, and whether it is dimmed.</summary>
	public static string Shown(GameObject chest)
	{
		Text label = chest.GetComponentInChildren<Text>();
		// GetComponentInChildren finds the coin label, child 0, before the badge label. A red
		// channel under 1 counts as dimmed.
		return Sprite(chest) + (label.enabled ? " " + label.text : string.Empty) + (chest.GetComponent<Image>().color.r < 1f ? " dimmed" : string.Empty);
	}

	private static GameObject Make(string name, Transform parent = null)
	{
		GameObject made = new GameObject(name);
		// SetParent keeps the world position, so a child made under a moved parent still sits at
		// world zero, with the parent's offset subtracted locally.
		made.transform.SetParent(parent);
		return made;
	}

	/// <summary>
	/// For example, Sprites("win", 4) gives win-0 to win-3.
	/// </summary>
	private static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = name + "-" + i }).ToArray();

	private static AudioSource Sound(string name) => Make(name).AddComponent<AudioSource>();

	private static ParticleSystem Particles(string name) => Make(name).AddComponent<ParticleSystem>();

	/// <summary>A button in its on state, not interactable.</summary>
	private static GameObject Button(string name)
	{
		GameObject button = Make(name);
		// setOffState later swaps name-on for name-off.
		button.AddComponent<Image>().sprite = new Sprite { name = name + "-on" };
		button.AddComponent<Button>().interactable = false;
		button.AddComponent<AnimationScriptButton>().offSprite = new Sprite { name = name + "-off" };
		return button;
	}

	/// <summary>Chests with a hidden coin label (child 0) and a day badge with its own label (child 1).</summary>
	private static GameObject[] Chests(string name, int count)
	{
		GameObject[] chests = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			chests[i] = Make(name + "-" + i);
			chests[i].AddComponent<Image>();
			Make("label", chests[i].transform).AddComponent<Text>().enabled = false;
			GameObject badge = Make("badge", chests[i].transform);
			badge.AddComponent<Image>();
			Make("badge-label", badge.transform).AddComponent<Text>().text = "Day " + (i + 1);
		}
		return chests;
	}
}
