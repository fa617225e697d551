// The host's part that Unity plays for the game: it builds each scene's objects, runs the frames and
// takes a player's actions from standard input, one a line (see README.md).
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

static class Program
{
	const float Frame = 0.125f;
	// What the scripts show on an event starts hidden.
	static readonly Regex Hidden = new Regex(@"^(ratedialog|helpPanel|livespanel|loading|lvl\dstar\d|gameoverPanel|explosion|destructionSmoke|lvlcomplete|starearned\d|outofgastext|tutorial|rewardedvideopanel)$");
	static GameObject playerCar;

	static void Main()
	{
		Engine.AddScene("Menu", Menu);
		Engine.AddScene("SelectLevel", SelectLevel);
		for (int i = 1; i <= 8; i++)
			Engine.AddScene("Level" + i, i == 5 ? Race : Level);
		Engine.AddScene("Tutorial", () => { });
		Engine.AddScene("Lobby", () => { });
		Application.LoadLevel("Menu");
		Engine.Step(Frame);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Do(line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	static void Do(string[] words)
	{
		if (words.Length == 0)
			return;
		var arg = words.Length > 1 ? words[1] : null;
		switch (words[0])
		{
			case "show":
				Show();
				return;
			case "prefs":
				foreach (var p in PlayerPrefs.All)
					Console.WriteLine("  " + p.Key + " = " + p.Value);
				return;
			case "wait":
				for (int i = (int)Math.Round(float.Parse(arg) / Frame); i > 0; i--)
					Engine.Step(Frame);
				return;
			case "key":
				if (!Enum.TryParse(arg, out KeyCode key))
				{
					Console.WriteLine("no key " + arg);
					return;
				}
				Engine.Step(Frame, key);
				break;
			case "touch":
				var target = GameObject.Find(arg ?? "")?.GetComponent<Collider>();
				if (target == null || !target.enabled || playerCar == null || !playerCar.activeSelf)
					Console.WriteLine("the car can't touch " + arg);
				else
				{
					playerCar.SendMessage("OnTriggerEnter", target);
					playerCar.SendMessage("OnCollisionEnter", new Collision(target.gameObject));
				}
				break;
			case "aifinish":
				var car = Engine.Objects.Select(o => o.GetComponent<AICarsPosition>()).FirstOrDefault(c => c != null && !c.finished);
				if (car == null)
					Console.WriteLine("no AI car is racing");
				else
					car.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("FinishLine").GetComponent<Collider>());
				break;
			default:
				var button = ButtonOf(words[0]);
				if (button != null && !button.isEnabled)
					Console.WriteLine("the button of " + words[0] + " is disabled");
				else if (Engine.Broadcast(words[0], arg) == 0)
					Console.WriteLine("unknown command or handler: " + words[0]);
				break;
		}
		Engine.Step(Frame);
	}

	// The buttons that the scripts disable: the level buttons and the HUD's reload buttons.
	static UIButton ButtonOf(string handler)
	{
		var levels = Find<LevelSelect>();
		var hud = Find<TransmissionControl>();
		if (levels != null && handler.StartsWith("onClickLevel"))
			return typeof(LevelSelect).GetField("lvl" + handler.Substring(12))?.GetValue(levels) as UIButton;
		return hud != null && handler == "onClickReload" ? hud.reloadbutton1 : null;
	}

	static T Find<T>() where T : Component => Engine.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + ", volume " + AudioListener.volume + ", quality " +
			string.Join(" ", QualitySettings.masterTextureLimit, QualitySettings.maximumLODLevel, QualitySettings.shadowCascades,
				QualitySettings.shadowDistance, QualitySettings.antiAliasing));
		foreach (var o in Engine.Objects.Where(o => o.activeSelf))
		{
			var p = o.transform.position;
			var off = o.GetComponents<Behaviour>().Where(b => !b.enabled).Select(b => b.GetType().Name).ToList();
			Console.WriteLine("  object " + o.name + (p.Equals(default(Vector3)) ? "" : " at " + p) + (off.Count > 0 ? " (off: " + string.Join(", ", off) + ")" : ""));
			var label = o.GetComponent<UILabel>();
			if (label != null)
				Console.WriteLine("  label " + o.name + ": " + label.text);
			if (o.GetComponent<UIButton>()?.isEnabled == false)
				Console.WriteLine("  disabled " + o.name);
		}
	}

	static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

	static GameObject Touchable(string name) => Add<Collider>(name).gameObject;

	// Points each public field still unset at a new object named after it.
	static void Fill(Component script)
	{
		foreach (var f in script.GetType().GetFields().Where(f => !f.IsStatic && f.GetValue(script) == null))
		{
			var o = f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType) ? new GameObject(f.Name) : null;
			o?.SetActive(!Hidden.IsMatch(f.Name));
			if (f.FieldType == typeof(GameObject))
				f.SetValue(script, o);
			else if (f.FieldType == typeof(Transform))
				f.SetValue(script, o.transform);
			else if (typeof(Component).IsAssignableFrom(f.FieldType))
				f.SetValue(script, o.AddComponent(f.FieldType));
			else if (f.FieldType == typeof(AudioClip))
				f.SetValue(script, new AudioClip { name = f.Name });
		}
	}

	static void Menu()
	{
		Fill(Add<NewMenu>("NewMenu"));
		Add<MusicManager>("MusicManager");
		Add<UnityAdsInit>("UnityAdsInit").gameId = Environment.GetEnvironmentVariable("UNITY_ADS_GAME_ID") ?? "1000001";
	}

	static void SelectLevel()
	{
		Fill(Add<LevelSelect>("LevelSelect"));
		Add<MusicManager>("MusicManager");
	}

	static void Level()
	{
		var play = Add<GamePlay>("PlayerCar");
		playerCar = play.playerCar = play.gameObject;
		play.car = playerCar.AddComponent<CarControllerV2>();
		play.energyBar = playerCar.AddComponent<EnergyBar>();
		play.energyBar.fullTank = 120;
		play.star1 = Touchable("Star1");
		play.star2 = Touchable("Star2");
		play.star3 = Touchable("Star3");
		play.secretStar2 = Touchable("SecretStar2");
		play.secretStar3 = Touchable("SecretStar3");
		foreach (var name in new[] { "Level_Finish", "Collider_GameOver", "Secret_Passage", "Terrain" })
			Touchable(name);
		Fill(play);
		Hud(play.car);
		var sound = Add<Soundmanager>("Soundmanager");
		sound.aud = sound.gameObject.AddComponent<AudioSource>();
		Fill(sound);
		var stars = Add<StarsAnimationControllerScript>("StarsAnimation");
		Fill(stars);
		stars.DestinationStar1.transform.position = new Vector3(100, 0, 0);
		stars.DestinationStar2.transform.position = new Vector3(200, 0, 0);
		stars.DestinationStar3.transform.position = new Vector3(300, 0, 0);
	}

	static void Race()
	{
		var race = Add<Racelevel>("PlayerCar");
		playerCar = race.gameObject;
		playerCar.AddComponent<AudioSource>();
		race.car = playerCar.AddComponent<CarControllerV2>();
		race.star1 = Touchable("Star1");
		race.star2 = Touchable("Star2");
		race.star3 = Touchable("Star3");
		race.characterCheering = Touchable("Character_cheering");
		Touchable("FinishLine");
		Fill(race);
		Hud(race.car);
		var spawning = Add<RandomSpawning>("RandomSpawning");
		spawning.AIcar1 = AICar(1);
		spawning.AIcar2 = AICar(2);
		spawning.AIcar3 = AICar(3);
		spawning.AIcar4 = AICar(4);
		spawning.AIcar5 = AICar(5);
		Fill(spawning);
	}

	static GameObject AICar(int number)
	{
		var car = Add<AICarsPosition>("AICar" + number).gameObject;
		car.tag = "AICar";
		return car;
	}

	static void Hud(CarControllerV2 car)
	{
		var hud = Add<TransmissionControl>("HUD");
		hud.rickshaw = car;
		Fill(hud);
	}
}
