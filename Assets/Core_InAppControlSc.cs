/*
 * Runs in-app purchases for the game's store and turns purchases into rewards. IniInApp collects
 * product IDs and broadcasts them to billing components; ReciveList_Android fills the sorted
 * sellable list and the character list from the returned product data. BuyInApp broadcasts a
 * purchase and waits on transactionResult, which ResivedTransaction or TransactionFaild later set.
 * CunsumeInApp then grants gems, souls or characters through encrypted prefs and refreshes the
 * stats shown by the scene controller. A timed one-off startup offer is tracked through an end
 * date kept in prefs, and Update polls internet reachability every four seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class Core_InAppControlSc : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Update forces this to true every frame through ChangeState; ReciveList_Android also sets it
	/// once product data has been read.
	/// </summary>
	public bool InAppReady;

	/// <summary>
	/// Entries defined in the inspector; ReciveList_Android fills in their title, description and
	/// price and adds them to LoadedInAppList when the store returns a matching SKU.
	/// </summary>
	public System.Collections.Generic.List<InAppEntry> PredefinedInAppList;

	/// <summary>
	/// Sellable gem, soul and startup entries, sorted by ascending Value; BuyInApp and
	/// ResivedTransaction use indexes into this list.
	/// </summary>
	public System.Collections.Generic.List<InAppEntry> LoadedInAppList;

	/// <summary>
	/// Character entries built from store data; PayCallBack and BuyInApp with character set use
	/// indexes into this list.
	/// </summary>
	public System.Collections.Generic.List<InAppEntry> CharactersInApp;

	private Core_SesStatControlSc SSC;

	private Core_CharacteReaderSc CR;

	private PopUpControlSc PopC;

	/// <summary>
	/// Souls, gems and character position granted by the startup offer in CunsumeInApp.
	/// </summary>
	public int specSouls;

	public int specGems;

	public int specCharID;

	/// <summary>
	/// Guards LoadSpecialTimer so the stored end date is read or created only once per instance.
	/// </summary>
	public bool isStartUp;

	public Type currDate;

	public DateTime endDate;

	/// <summary>
	/// The offer stays hidden until its remaining time drops to specialDealHours minus
	/// specialDealDelay or below; see IsSpecialInApp.
	/// </summary>
	public int specialDealHours;

	public int specialDealDelay;

	public bool connectionEstablished;

	private InternetReachabilityVerifier IRV;

	/// <summary>
	/// Keeps ConnectionUpdate from overlapping itself, because Update starts a new coroutine every
	/// four seconds while a check may still be waiting.
	/// </summary>
	private bool connUpdateLock;

	private UnityEngine.GameObject AndroidGroup;

	/// <summary>
	/// Holds the Time.time at which Update next starts a reachability check. It starts at 0, so the
	/// first frame triggers one.
	/// </summary>
	private float cuCallTimer;

	public bool resiveLock;

	public bool InAppLock;

	/// <summary>
	/// -100 means a purchase is pending, 1 success, 2 failure and 0 idle, as set by BuyInApp,
	/// ResivedTransaction and TransactionFaild.
	/// </summary>
	public int transactionResult;

	public Menu_SubMenuSc SubM;

	public UnityEngine.Transform soulParticle;

	public UnityEngine.Transform gemsParticle;

	public UnityEngine.Camera MainCam;

	public bool RVActive;

	public int freeGems;

	public UnityEngine.GameObject SceneControlObj;

	public Core_InAppControlSc()
	{
		specSouls = 7000;
		specGems = 20;
		specCharID = 2;
		currDate = typeof(DateTime);
		specialDealHours = 72;
		RVActive = true;
		freeGems = 2;
	}

	public virtual void LoadSpecialTimer()
	{
		// The first call stores an end date 72 hours ahead under EndTimeSU and marks
		// EndDateSetted. Later runs parse that string back, so the countdown survives restarts. A
		// missing string falls back to now, which leaves no time remaining.
		if (!isStartUp)
		{
			isStartUp = true;
			DateTime now = DateTime.Now;
			if (SPlayerPrefs.GetInt("EndDateSetted", 0) == 0)
			{
				SPlayerPrefs.SetInt("EndDateSetted", 1);
				endDate = now.AddHours(72.0);
				SPlayerPrefs.SetString("EndTimeSU", endDate.ToString());
				UnityEngine.PlayerPrefs.Save();
			}
			else
			{
				string value = SPlayerPrefs.GetString("EndTimeSU", now.ToString());
				endDate = Convert.ToDateTime(value);
			}
		}
	}

	/// <summary>
	/// Shows the offer only if it has not been bought and the remaining time lies between 0 and
	/// specialDealHours minus specialDealDelay.
	/// </summary>
	public virtual bool IsSpecialInApp()
	{
		if (!isStartUp)
		{
			LoadSpecialTimer();
		}
		bool result;
		if (SPlayerPrefs.GetInt("IsSpecBuy", 0) == 1)
		{
			result = false;
		}
		else
		{
			DateTime now = DateTime.Now;
			TimeSpan timeSpan = endDate - now;
			// Example: with 72 hours and a delay of 6, a fresh end date leaves about 72 hours, and
			// 72 > 66 hides the offer. At 50 hours left it shows, because 50 is not above 66 and
			// is still above 0.
			if (timeSpan.TotalHours > specialDealHours - specialDealDelay)
			{
				result = false;
			}
			else
			{
				result = timeSpan.TotalHours > 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns boxed false once the offer is bought, otherwise the remaining time as text, so
	/// callers must check the result type.
	/// </summary>
	public virtual object GetSpecialTime()
	{
		if (!isStartUp)
		{
			LoadSpecialTimer();
		}
		if (SPlayerPrefs.GetInt("IsSpecBuy", 0) == 1)
		{
			return false;
		}
		DateTime now = DateTime.Now;
		TimeSpan timeSpan = endDate - now;
		int hours = (int)timeSpan.TotalHours;
		// Total hours are used rather than the Hours component, so days fold into hours. Example:
		// 30 h 3 m 7 s gives "30:03:07", and 5 h 3 m 7 s gives "05:03:07".
		string hoursText = ((hours > 9) ? string.Empty : "0") + hours.ToString();
		string minutes = timeSpan.Minutes.ToString();
		if (minutes.Length <= 1)
		{
			minutes = "0" + minutes;
		}
		string seconds = timeSpan.Seconds.ToString();
		if (seconds.Length <= 1)
		{
			seconds = "0" + seconds;
		}
		return hoursText + ":" + minutes + ":" + seconds;
	}

	/// <summary>
	/// Builds the SKU list and asks the billing components under this object to load products. The
	/// reply comes back later through ReciveList_Android.
	/// </summary>
	public virtual IEnumerator IniInApp()
	{
		InAppReady = false;
		LoadSpecialTimer();
		string billingKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		System.Collections.Generic.List<string> skuList = new System.Collections.Generic.List<string>();
		foreach (InAppEntry entry in PredefinedInAppList)
		{
			// IDs of two characters or fewer are treated as empty and left out of the request.
			if (entry.AndroidReferenceId.Length > 2)
			{
				skuList.Add(entry.AndroidReferenceId);
			}
		}
		int index = 0;
		Character[] characterData = CR.CharacterData;
		int len = characterData.Length;
		for (; index < len; index++)
		{
			// The length test reads InAppRefrence while the ID added is AndroidInAppRefrence.
			if (characterData[index].InAppRefrence.Length > 2)
			{
				skuList.Add(characterData[index].AndroidInAppRefrence);
			}
		}
		// BroadcastMessage reaches every component on this object and its children. The list goes
		// out before the init message.
		gameObject.BroadcastMessage("inBroadcast_ReciveBillingList", skuList);
		gameObject.BroadcastMessage("inBroadcast_initBilling", billingKey);
		// Gives the billing components a second before the analytics init callback is registered.
		yield return new UnityEngine.WaitForSeconds(1f);
		UnityEngine.Debug.Log("Internet Connecion: Retrieving product Data.");
		UnitySplitForce.SFManager.Instance.initCallback = SplitforceInitialised;
		UnitySplitForce.SFManager.Init("YOUR_SPLITFORCE_APP_ID", "YOUR_SPLITFORCE_APP_KEY");
	}

	public virtual void SplitforceInitialised(bool SFiniFailed, Hashtable SFiniHash)
	{
	}

	/// <summary>
	/// Sets the verifier to Checking and yields frames until it reports a result. Only a change
	/// from connected to Failed, or from disconnected to NetAvailable, updates
	/// connectionEstablished. The latter also restarts IniInApp.
	/// </summary>
	public virtual IEnumerator ConnectionUpdate()
	{
		if (!connUpdateLock)
		{
			connUpdateLock = true;
			IRV.status = InternetReachabilityVerifier.Status.Checking;
			while (IRV.status == InternetReachabilityVerifier.Status.Checking)
			{
				yield return null;
			}
			if (connectionEstablished && IRV.status == InternetReachabilityVerifier.Status.Failed)
			{
				connectionEstablished = false;
				UnityEngine.Debug.Log("Internet Connecion: Lost.");
			}
			if (!connectionEstablished && IRV.status == InternetReachabilityVerifier.Status.NetAvailable)
			{
				connectionEstablished = true;
				UnityEngine.Debug.Log("Internet Connecion: Established.");
				StartCoroutine_Auto(IniInApp());
			}
			connUpdateLock = false;
		}
	}

	/// <summary>
	/// Looks up the scene objects by name, so CharacterReader, PopupControl and SceneControl must
	/// exist when Start runs. Video and pay callbacks are routed to VideoCallback and PayCallBack.
	/// </summary>
	public virtual void Start()
	{
		Adunion4Unity.Instance.AddProduct(this);
		CR = UnityEngine.GameObject.Find("CharacterReader").GetComponent<Core_CharacteReaderSc>();
		PopC = UnityEngine.GameObject.Find("PopupControl").GetComponent<PopUpControlSc>();
		AndroidGroup = UnityEngine.GameObject.Find("AndroidNative");
		IRV = transform.GetComponent<InternetReachabilityVerifier>();
		IRV.status = InternetReachabilityVerifier.Status.Checking;
		InitSSC();
		AdVedioCallBack.Instance.SetCallback(VideoCallback);
		AdPayCallback.Instance.SetCallback(PayCallBack);
	}

	public virtual void Update()
	{
		// ChangeState runs before the timer check and overwrites the ready, lock and connection
		// flags every frame.
		ChangeState();
		if (cuCallTimer < UnityEngine.Time.time)
		{
			cuCallTimer = UnityEngine.Time.time + 4f;
			StartCoroutine_Auto(ConnectionUpdate());
		}
	}

	/// <summary>
	/// resiveLock is cleared just before it is tested, so the body always runs.
	/// </summary>
	public virtual void ReciveList_Android(System.Collections.Generic.List<GoogleProductTemplate> recivedList)
	{
		UnityEngine.Debug.Log("+++ ReciveList_Android(List<GoogleProductTemplate>) : Void");
		resiveLock = false;
		if (!resiveLock)
		{
			resiveLock = true;
			LoadedInAppList.Clear();
			CharactersInApp.Clear();
			UnityEngine.Debug.Log("Product Data Recived:");
			foreach (GoogleProductTemplate current in recivedList)
			{
				InAppType type = default(InAppType);
				// The type comes from the SKU text before the first underscore. Example:
				// "gems_100" gives Gems and "char_x" gives Character. Any other prefix keeps the
				// enum default.
				string value = current.SKU.Split('_')[0];
				if (value == "gems")
				{
					type = InAppType.Gems;
				}
				if (value == "soul")
				{
					type = InAppType.Souls;
				}
				if (value == "char")
				{
					type = InAppType.Character;
				}
				// The matched predefined entry object itself is filled in and added, so
				// PredefinedInAppList sees the same display text.
				if (type == InAppType.Gems || type == InAppType.Souls || type == InAppType.StartUp)
				{
					InAppEntry inAppEntry = null;
					foreach (InAppEntry entry in PredefinedInAppList)
					{
						if (entry.AndroidReferenceId == current.SKU)
						{
							inAppEntry = entry;
							break;
						}
					}
					if (inAppEntry == null)
					{
						UnityEngine.Debug.Log("No predifined inApp entry was found for " + current.title);
					}
					else
					{
						inAppEntry.Description = current.title;
						inAppEntry.SubDescription = current.description;
						inAppEntry.DisplayPrice = current.price;
						inAppEntry.Description = inAppEntry.Description.Replace("(Spirit Run)", string.Empty);
						LoadedInAppList.Add(inAppEntry);
					}
				}
				if (type != InAppType.Character)
				{
					continue;
				}
				// Character products get new entries whose Android and Amazon IDs both hold the
				// store SKU.
				InAppEntry inAppEntry3 = new InAppEntry();
				inAppEntry3.Description = current.title;
				inAppEntry3.SubDescription = current.description;
				inAppEntry3.DisplayPrice = current.price;
				inAppEntry3.AndroidReferenceId = current.SKU;
				inAppEntry3.AmazonReferenceId = current.SKU;
				inAppEntry3.Type = type;
				CharactersInApp.Add(inAppEntry3);
			}
			// Sorting by Value lets GetClosestToValue and GetMoreThenValue return indexes into an
			// ordered list.
			LoadedInAppList.Sort(new Comparison<InAppEntry>(InAppSort));
			InAppReady = true;
			resiveLock = false;
		}
	}

	/// <summary>
	/// Orders entries by ascending Value: -1 when smaller, 0 when equal, 1 when larger.
	/// </summary>
	public virtual int InAppSort(InAppEntry value1, InAppEntry value2)
	{
		int result;
		if (value1.Value <= value2.Value)
		{
			if (value1.Value != value2.Value)
			{
				result = -1;
			}
			else
			{
				result = 0;
			}
		}
		else
		{
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Returns the index of the smallest entry of the given type whose Value is at least trgValue,
	/// or -100 if none qualifies. Example: gem values 10, 25 and 50 with a target of 20 return the
	/// index of 25.
	/// </summary>
	public virtual int GetClosestToValue(int trgValue, InAppType trgType)
	{
		UnityEngine.Debug.Log("Trying to find inapp with value: " + trgValue + " type : " + trgType);
		int closestIndex = -100;
		int index = 0;
		foreach (InAppEntry inAppEntry in LoadedInAppList)
		{
			if (inAppEntry.Type == trgType && inAppEntry.Value >= trgValue)
			{
				if (closestIndex != -100)
				{
					if (LoadedInAppList[closestIndex].Value > inAppEntry.Value)
					{
						closestIndex = index;
					}
				}
				else
				{
					closestIndex = index;
				}
			}
			index++;
		}
		return closestIndex;
	}

	/// <summary>
	/// Same as GetClosestToValue but strictly greater. A target of 25 over 10, 25 and 50 returns
	/// the index of 50.
	/// </summary>
	public virtual int GetMoreThenValue(int trgValue, InAppType trgType)
	{
		UnityEngine.Debug.Log("Trying to find inap with more then value: " + trgValue + " type : " + trgType);
		int closestIndex = -100;
		int index = 0;
		foreach (InAppEntry inAppEntry in LoadedInAppList)
		{
			if (inAppEntry.Type == trgType && inAppEntry.Value > trgValue)
			{
				if (closestIndex != -100)
				{
					if (LoadedInAppList[closestIndex].Value > inAppEntry.Value)
					{
						closestIndex = index;
					}
				}
				else
				{
					closestIndex = index;
				}
			}
			index++;
		}
		return closestIndex;
	}

	/// <summary>
	/// Starts a purchase for an index into the sellable or character list and blocks through a
	/// popup until a result arrives. On success InAppLock stays set until CunsumeInApp clears it.
	/// </summary>
	public virtual IEnumerator BuyInApp(int index, bool character)
	{
		System.Collections.Generic.List<InAppEntry> trgList = null;
		if (!character)
		{
			trgList = LoadedInAppList;
		}
		else
		{
			trgList = CharactersInApp;
		}
		UnityEngine.Debug.Log("InnApp Requested : " + trgList[index].Description);
		float timer = UnityEngine.Time.time;
		InAppLock = true;
		if (trgList[index].Type == InAppType.Gems || trgList[index].Type == InAppType.Souls || trgList[index].Type == InAppType.Character || trgList[index].Type == InAppType.StartUp)
		{
			gameObject.BroadcastMessage("inBroadcast_Purchase", trgList[index].AndroidReferenceId);
		}
		if (trgList[index].Type == InAppType.Sondoor)
		{
		}
		// Must be set after the purchase broadcast so that ResivedTransaction and TransactionFaild
		// see the pending state.
		transactionResult = -100;
		PopC.CallPopUp(4);
		float timeout = 0f;
		while (transactionResult == -100)
		{
			yield return null;
			timeout += UnityEngine.Time.deltaTime;
			// After 6 seconds TransactionFaild turns the pending -100 into 2, which ends the loop
			// as a failure.
			if (timeout > 6f)
			{
				TransactionFaild();
			}
		}
		StartCoroutine_Auto(PopC.ClosePopUp());
		if (transactionResult == 1)
		{
			UnityEngine.Debug.Log("Transaction Successfull, proceeding to consume InApp");
		}
		if (transactionResult == 2)
		{
			InAppLock = false;
			UnityEngine.Debug.Log("Transaction Failed");
		}
		// Returning to 0 makes later result callbacks log as unexpected rather than change state.
		transactionResult = 0;
	}

	public virtual void TransactionFaild()
	{
		if (transactionResult == -100)
		{
			transactionResult = 2;
		}
		else
		{
			UnityEngine.Debug.Log("Recived failed transaction result when not expected.");
		}
	}

	public virtual void TransactionFaild(string error)
	{
		if (transactionResult == -100)
		{
			transactionResult = 2;
		}
		else
		{
			UnityEngine.Debug.Log("Recived failed transaction result when not expected.");
		}
	}

	/// <summary>
	/// Handles purchases reported as already owned, with buyAny false, so only startup offers not
	/// yet marked as rewarded are granted.
	/// </summary>
	public virtual void CunsumeRecivedTransactions(System.Collections.Generic.List<GooglePurchaseTemplate> recivedList)
	{
		foreach (GooglePurchaseTemplate current in recivedList)
		{
			ResivedTransaction(current, false);
		}
	}

	public virtual void ResivedTransaction(GooglePurchaseTemplate transaction)
	{
		ResivedTransaction(transaction, true);
	}

	/// <summary>
	/// A pending purchase is marked successful before lookup. The SKU is searched first among
	/// sellable entries and then among characters.
	/// </summary>
	public virtual void ResivedTransaction(GooglePurchaseTemplate transaction, bool buyAny)
	{
		if (transactionResult == -100)
		{
			transactionResult = 1;
		}
		UnityEngine.Debug.Log("Android transaction resived:" + transaction.SKU);
		int entryIndex = -100;
		int index = 0;
		foreach (InAppEntry inAppEntry in LoadedInAppList)
		{
			if (inAppEntry.AndroidReferenceId == transaction.SKU)
			{
				entryIndex = index;
				break;
			}
			index++;
		}
		if (entryIndex != -100)
		{
			// The r_ plus SKU marker is written before granting, so a restored startup purchase is
			// rewarded once. Live purchases with buyAny true always grant and are then broadcast
			// for consumption.
			if (buyAny || (LoadedInAppList[entryIndex].Type == InAppType.StartUp && SPlayerPrefs.GetInt("r_" + transaction.SKU, 0) == 0))
			{
				SPlayerPrefs.SetInt("r_" + transaction.SKU, 1);
				CunsumeInApp(entryIndex);
				gameObject.BroadcastMessage("inBroadcast_Consume", transaction.SKU);
			}
		}
		else
		{
			index = 0;
			foreach (InAppEntry inAppEntry2 in CharactersInApp)
			{
				if (inAppEntry2.AndroidReferenceId == transaction.SKU)
				{
					entryIndex = index;
					break;
				}
				index++;
			}
			if (entryIndex != -100)
			{
				CunsumeInApp(entryIndex, true);
			}
			else
			{
				UnityEngine.Debug.LogError("Transaction Error: Unable to find productIdentifier in InAppList and CharacterInApp");
			}
		}
	}

	public virtual void CunsumeInApp(int Index)
	{
		CunsumeInApp(Index, false);
	}

	/// <summary>
	/// Spawns a particle at the bottom-right of the viewport, at depth 0.1, that flies to 0.25
	/// units above the player. The camera is found by name when none is set.
	/// </summary>
	public virtual void SpawnParricle(UnityEngine.Transform menuParticles)
	{
		if (!MainCam)
		{
			MainCam = UnityEngine.GameObject.Find("Main Camera").camera;
		}
		UnityEngine.Transform transform = (UnityEngine.Transform)UnityEngine.Object.Instantiate(menuParticles, MainCam.ViewportToWorldPoint(new UnityEngine.Vector3(1f, 0f, 0.1f)), menuParticles.rotation);
		MenuSoulParticleFx menuSoulParticleFx = transform.GetComponent<MenuSoulParticleFx>();
		menuSoulParticleFx.StartParticle(MainCam.ViewportToWorldPoint(new UnityEngine.Vector3(1f, 0f, 0.1f)), GameInfo.PlayerT.position + new UnityEngine.Vector3(0f, 0.25f, 0f));
	}

	public virtual void SpawnGemParricle()
	{
		SpawnParricle(gemsParticle);
	}

	public virtual void SpawnSoulParricle()
	{
		SpawnParricle(soulParticle);
	}

	/// <summary>
	/// Grants the entry's reward by type, saves prefs, refreshes displayed stats and releases
	/// InAppLock.
	/// </summary>
	public virtual void CunsumeInApp(int Index, bool character)
	{
		if (!SSC)
		{
			SSC = UnityEngine.GameObject.Find("SceneControl").GetComponent<Core_SesStatControlSc>();
		}
		InAppEntry inAppEntry = character ? CharactersInApp[Index] : LoadedInAppList[Index];
		Character character2 = null;
		if (inAppEntry.Type == InAppType.Gems)
		{
			// Three delayed Invoke calls at 0, 0.35 and 0.8 seconds stagger the particle effects.
			Invoke("SpawnGemParricle", 0f);
			Invoke("SpawnGemParricle", 0.35f);
			Invoke("SpawnGemParricle", 0.8f);
			// Currency lives in encrypted pref strings: it is read, increased by Value and written
			// back.
			IntEnc gems = IntEnc.DeSerializeFromStr("Player_Gems", 0);
			gems += inAppEntry.Value;
			gems.SerializeStr("Player_Gems");
			UnityEngine.PlayerPrefs.Save();
			UnityEngine.Debug.Log("InApp Consumed. InApp Value: " + inAppEntry.Value + " Gems.");
		}
		if (inAppEntry.Type == InAppType.Souls)
		{
			Invoke("SpawnSoulParricle", 0f);
			Invoke("SpawnSoulParricle", 0.35f);
			Invoke("SpawnSoulParricle", 0.8f);
			IntEnc souls = IntEnc.DeSerializeFromStr("Player_Souls", 0);
			souls += inAppEntry.Value;
			souls.SerializeStr("Player_Souls");
			UnityEngine.PlayerPrefs.Save();
			UnityEngine.Debug.Log("InApp Consumed. InApp Value: " + inAppEntry.Value + " Souls.");
		}
		// The startup offer adds specSouls and specGems instead of the entry's Value. It also
		// unlocks a character and sets IsSpecBuy, which turns off IsSpecialInApp and
		// GetSpecialTime.
		if (inAppEntry.Type == InAppType.StartUp)
		{
			Invoke("SpawnGemParricle", 0f);
			Invoke("SpawnGemParricle", 0.35f);
			Invoke("SpawnGemParricle", 0.8f);
			IntEnc specialSouls = IntEnc.DeSerializeFromStr("Player_Souls", 0);
			specialSouls += specSouls;
			specialSouls.SerializeStr("Player_Souls");
			IntEnc specialGems = IntEnc.DeSerializeFromStr("Player_Gems", 0);
			specialGems += specGems;
			specialGems.SerializeStr("Player_Gems");
			int count = 0;
			int index = 0;
			Character[] characterData = CR.CharacterData;
			int len = characterData.Length;
			while (index < len)
			{
				// count and index rise together, so this selects the element at position
				// specCharID. With 2, that is the third character.
				if (count++ == specCharID)
				{
					character2 = characterData[index];
					break;
				}
				index++;
			}
			// Unlocks when either name key is still 0, and then sets both keys.
			if (character2 != null && (UnityEngine.PlayerPrefs.GetInt("Char_" + character2.Name) == 0 || UnityEngine.PlayerPrefs.GetInt("Char_" + character2.IOSName) == 0))
			{
				UnityEngine.PlayerPrefs.SetInt("Char_" + character2.Name, 1);
				UnityEngine.PlayerPrefs.SetInt("Char_" + character2.IOSName, 1);
				UnityEngine.PlayerPrefs.Save();
				StartCoroutine_Auto(GameInfo.MainMenu.BuyCharacterAnim());
				character2.Bought = true;
				UnityEngine.Debug.Log("InApp Consumed. Chaeracter Unlocked: " + character2.Name);
			}
			else
			{
				UnityEngine.Debug.Log("Unable to find Character refrence from " + inAppEntry.ReferenceId);
			}
			SPlayerPrefs.SetInt("IsSpecBuy", 1);
			SPlayerPrefs.SetInt("r_" + inAppEntry.ReferenceId, 1);
			UnityEngine.PlayerPrefs.Save();
			UnityEngine.Debug.Log("InApp Consumed. InApp Value: " + inAppEntry.Value + " Souls.");
		}
		if (inAppEntry.Type == InAppType.Character)
		{
			int index = 0;
			Character[] characterData = CR.CharacterData;
			int len = characterData.Length;
			while (index < len)
			{
				// A character product is matched to character data by the Android reference ID.
				if (characterData[index].AndroidInAppRefrence == inAppEntry.AndroidReferenceId)
				{
					character2 = characterData[index];
					break;
				}
				index++;
			}
			if (character2 != null && (UnityEngine.PlayerPrefs.GetInt("Char_" + character2.Name) == 0 || UnityEngine.PlayerPrefs.GetInt("Char_" + character2.IOSName) == 0))
			{
				UnityEngine.PlayerPrefs.SetInt("Char_" + character2.Name, 1);
				UnityEngine.PlayerPrefs.SetInt("Char_" + character2.IOSName, 1);
				UnityEngine.PlayerPrefs.Save();
				StartCoroutine_Auto(GameInfo.MainMenu.BuyCharacterAnim());
				character2.Bought = true;
				UnityEngine.Debug.Log("InApp Consumed. Chaeracter Unlocked: " + character2.Name);
			}
			else
			{
				UnityEngine.Debug.Log("Unable to find Character refrence from " + inAppEntry.ReferenceId);
			}
		}
		SSC.UpdateCurrentStats();
		InAppLock = false;
	}

	public virtual void SetRVActive(bool trgState)
	{
		RVActive = trgState;
	}

	public virtual void FreePopUpOfferCallBack()
	{
		PopC.CallPopUp(11);
		// The text is filled 0.1 seconds later so the popup instance exists when _AddText searches
		// for it by name.
		Invoke("_AddText", 0.1f);
	}

	public virtual void _AddText()
	{
		UnityEngine.Debug.Log("+++ _AddText() : Void");
		if (UnityEngine.GameObject.Find("PopUpMesh_RecivedGiftGem(Clone)"))
		{
			UnityEngine.GameObject.Find("PopUpMesh_RecivedGiftGem(Clone)").transform.FindChild("Pop_Text2").GetComponent<UnityEngine.TextMesh>().text = "5" + " " + Singleton<LocalizationController>.Instance.GetStr("GEMS_ID_IN_RECIVE_POPUP");
		}
	}

	/// <summary>
	/// Treats trgGems as a running total saved in "SS Gems" and grants only the increase. Example:
	/// saved 10 and reported 15 adds 5 gems. A total at or below the saved one adds nothing.
	/// </summary>
	public virtual void UpdateSSGems(int trgGems)
	{
		int ssGems = UnityEngine.PlayerPrefs.GetInt("SS Gems");
		if (ssGems < trgGems)
		{
			IntEnc gems = IntEnc.DeSerializeFromStr("Player_Gems", 0);
			gems += trgGems - ssGems;
			gems.SerializeStr("Player_Gems");
			UnityEngine.PlayerPrefs.SetInt("SS Gems", trgGems);
			UnityEngine.PlayerPrefs.Save();
			if (!SSC)
			{
				SSC = UnityEngine.GameObject.Find("SceneControl").GetComponent<Core_SesStatControlSc>();
			}
			SSC.UpdateCurrentStats();
			UnityEngine.Debug.Log("Supersonic Award Consumed. Award Value: " + trgGems + " Gems.");
		}
	}

	public void VideoCallback()
	{
		UnityEngine.Debug.Log("+++ get 2 gems");
		SSC.AddGemsFromfaceBookLike(5);
		FreePopUpOfferCallBack();
	}

	public void InitSSC()
	{
		SSC = UnityEngine.GameObject.Find("SceneControl").GetComponent<Core_SesStatControlSc>();
	}

	/// <summary>
	/// Called first in each Update, so these three flags are reset every frame whatever other
	/// methods set.
	/// </summary>
	public void ChangeState()
	{
		resiveLock = false;
		connectionEstablished = true;
		InAppReady = true;
	}

	public void AddProduct()
	{
	}

	/// <summary>
	/// payId is used directly as an index into CharactersInApp.
	/// </summary>
	public void PayCallBack(int payId)
	{
		CunsumeInApp(payId, true);
	}
}
