/*
 * Spawns collectible powerups in three categories, limited to the items bought for the selected
 * player, and keeps each until its health reaches zero or the player falls. The constructor reads
 * purchases from PlayerPrefs into per-category id lists, sets one countdown per category and
 * starts in GameRunning. Each Update in that state updates and prunes existing powerups, then
 * ticks all three countdowns down by one. When a countdown drops below zero, a powerup of that
 * category is created, its countdown is refilled from a delay that grows with each spawn, and the
 * other countdowns are pushed back. Fall and game-over events destroy all powerups, and a pick-up
 * resumes spawning.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerupManager : EventListener
{
	private EPowerupManagerState m_eState;
	private List<Powerup> m_pszPowerupList;
	/// <summary>
	/// Ids, which are indexes into the paid arrays, of bought items; GetRandomPower picks from
	/// these, and an empty list keeps that category from spawning.
	/// </summary>
	private List<int> m_pszSwordsBonus;
	private List<int> m_pszPotionsBonus;
	private List<int> m_pszSpecialBonus;
	private int[] m_pszPaidSwords;
	private int[] m_pszPaidPotions;
	private int[] m_pszPaidSpecials;
	/// <summary>
	/// Base delays in Update ticks; each grows by 130 after every spawn of its category, so spawns
	/// thin out over a run.
	/// </summary>
	private int m_iSwordDelay;
	private int m_iPotionDelay;
	private int m_iSpecialDelay;
	/// <summary>
	/// Countdowns to the next spawn of each category, decremented once per GameRunning Update.
	/// </summary>
	private int m_iBdSword;
	private int m_iBdPotion;
	private int m_iBdSpecial;
	private int m_iMaxEnergy;
	private int m_iSwordId;
	
	public PowerupManager ()
	{
		m_eState = EPowerupManagerState.None;
		
		if (m_pszPowerupList == null) {
			m_pszPowerupList = new List<Powerup> ();
		}
		
		Init ();
		SetPowerUps ();
		// Moving from None to GameRunning runs StateChange, whose GameRunning case does nothing;
		// what matters is that Update now prunes and spawns.
		SetState (EPowerupManagerState.GameRunning);
		
		RegisterEvents ();
	}
	
	private void Init ()
	{
		m_iBdSword = 0;
		m_iBdPotion = 0;
		m_iBdSpecial = 0;
		m_iMaxEnergy = 100;
	}
	
	public void Update ()
	{
		switch (m_eState) {
		case EPowerupManagerState.Idle:
			{
			}

			break;
		case EPowerupManagerState.GameRunning:
			{
				if (m_pszPowerupList != null) {
					for (int i = 0; i < m_pszPowerupList.Count; i++) {
						m_pszPowerupList [i].Update ();
						// A powerup whose health is exactly 0 is destroyed and dropped;
						// RemoveAt(i--) keeps the loop from skipping the element that slides into
						// slot i.
						if (m_pszPowerupList [i].m_iHealth == 0) {
							m_pszPowerupList [i].Destroy ();
							m_pszPowerupList.RemoveAt (i--);
						}
					}
				}
				
				// Spawning runs after pruning, so a powerup created on this tick gets its first
				// Update on the next tick.
				GenerateRandomPowerup ();
			}

			break;
		}		
	}

	/// <summary>
	/// Destory all member variables.
	/// </summary>
	public void Destroy ()
	{
		if (m_pszPowerupList != null) {
			for (int i = 0; i < m_pszPowerupList.Count; i++) {
				m_pszPowerupList [i].Destroy ();
			}
		}

		m_pszPowerupList = null;
		UnRegisterEvents ();
	}

	/// <summary>
	/// Set's powerup manager state.
	/// </summary>
	/// <param name="state">State.</param>
	public void SetState (EPowerupManagerState state)
	{
		EPowerupManagerState prevState = m_eState;
		m_eState = state;
		if (prevState != m_eState) {
			StateChange ();
		}
	}

	/// <summary>
	/// Handles the state.
	/// </summary>
	private void StateChange ()
	{
		switch (m_eState) {
		case EPowerupManagerState.Idle:
			{
			}

			break;
		case EPowerupManagerState.GameRunning:
			{
			}
			break;
		case EPowerupManagerState.GamePaused:
			{
			}

			break;
		case EPowerupManagerState.PlayerFalled:
			{
				if (m_pszPowerupList != null) {
					for (int i = 0; i < m_pszPowerupList.Count; i++) {
						m_pszPowerupList [i].Destroy ();
						// This empties the list but leaves the countdowns and the grown delays as
						// they are, so spawning resumes from them after a pick-up.
						m_pszPowerupList.RemoveAt (i--);
					}
				}
			}

			break;
		}		
	}

	private void SetPowerUps ()
	{
		m_pszSwordsBonus = new List<int> ();
		m_pszPotionsBonus = new List<int> ();
		m_pszSpecialBonus = new List<int> ();
		m_iSwordDelay = 1100;
		m_iPotionDelay = 1000;
		m_iSpecialDelay = 1200;
		
		LoadPaidItems ();
		
		// An index counts as bought when its stored value is above zero; for example, paid swords
		// {1,0,2,0} give sword ids {0,2}.
		for (int i = 0; i < m_pszPaidSwords.Length; i++) {
			if (m_pszPaidSwords [i] > 0) {
				m_pszSwordsBonus.Add (i);
			}
		}
		
		for (int i = 0; i < m_pszPaidPotions.Length; i++) {
			if (m_pszPaidPotions [i] > 0) {
				m_pszPotionsBonus.Add (i);
			}
		}
		
		for (int i = 0; i < m_pszPaidSpecials.Length; i++) {
			if (m_pszPaidSpecials [i] > 0) {
				m_pszSpecialBonus.Add (i);
			}
		}
		
		// First spawns: sword at 550. With no swords but some potions, potion at 500 and special
		// at 1401 to 1599. Otherwise potion at 1000, and special at 600 when only specials are
		// bought, else 1401 to 1599.
		m_iBdSword = m_iSwordDelay / 2;// Manual delay to avoid first collision detected twice
		
		if (m_pszSwordsBonus.Count == 0 && m_pszPotionsBonus.Count > 0) {
			m_iBdPotion = m_iPotionDelay / 2;// Manual delay to avoid first collision detected twice
			m_iBdSpecial = m_iSpecialDelay + 200 + Random.Range (1, 200);
		} else {
			m_iBdPotion = m_iPotionDelay;
			if (m_pszSwordsBonus.Count == 0 && m_pszPotionsBonus.Count == 0 && m_pszSpecialBonus.Count > 0) {
				m_iBdSpecial = m_iSpecialDelay / 2;// Manual delay to avoid first collision detected twice
			} else {
				m_iBdSpecial = m_iSpecialDelay + 200 + Random.Range (1, 200);
			}
		}
	}
	
	
	public void LoadPaidItems ()
	{
		string playerIntial = string.Empty;
		// Finn's purchases are stored under keys with a "finn_" prefix, and any other player type
		// uses the bare keys.
		if (Main.m_eCurrentSelectedPlayerType == EPlayerType.Finn) {
			playerIntial = "finn_";
		}

		int sword0 = GetStatusOfPurchase (playerIntial + "sw_0");
		int sword1 = GetStatusOfPurchase (playerIntial + "sw_1");
		int sword2 = GetStatusOfPurchase (playerIntial + "sw_2");
		int sword3 = GetStatusOfPurchase (playerIntial + "sw_3");
		// The array position is the item id, so swords have ids 0 to 3, and potions and specials
		// have ids 0 to 4.
		m_pszPaidSwords = new int[]{ sword0, sword1, sword2, sword3 };
		
		int potion0 = GetStatusOfPurchase (playerIntial + "po_0");
		int potion1 = GetStatusOfPurchase (playerIntial + "po_1");
		int potion2 = GetStatusOfPurchase (playerIntial + "po_2");
		int potion3 = GetStatusOfPurchase (playerIntial + "po_3");
		int potion4 = GetStatusOfPurchase (playerIntial + "po_4");
		m_pszPaidPotions = new int[]{ potion0, potion1, potion2, potion3, potion4 };
		
		int special0 = GetStatusOfPurchase (playerIntial + "spl_0");
		int special1 = GetStatusOfPurchase (playerIntial + "spl_1");
		int special2 = GetStatusOfPurchase (playerIntial + "spl_2");
		int special3 = GetStatusOfPurchase (playerIntial + "spl_3");
		int special4 = GetStatusOfPurchase (playerIntial + "spl_4");
		m_pszPaidSpecials = new int[]{ special0, special1, special2, special3, special4 };
	}
	
	private int GetStatusOfPurchase (string itemKey)
	{
		// An item never saved reads as 0, which SetPowerUps treats as not bought.
		int status = PlayerPrefs.GetInt (itemKey, 0);
		return status;
	}
	
	private void GenerateRandomPowerup ()
	{
		m_iBdSword--;
		m_iBdPotion--;
		m_iBdSpecial--;
		
		// A sword is held back while Global.SpecialPower is set. Its countdown keeps falling below
		// zero meanwhile, so if any sword is bought, one appears on the first tick after the flag
		// clears.
		if (m_iBdSword < 0 && m_pszSwordsBonus.Count > 0 && !Global.SpecialPower) {
			
			// A pending id in Global.New_Sword takes priority and is consumed by resetting it to
			// -1, so it is used once.
			if (Global.New_Sword > -1) {
				m_iSwordId = Global.New_Sword;
				Global.New_Sword = -1;
			} else if (Global.PlayerEnergy < 50 && ItemPaidStatus (EPowerCategory.Swords, 0) && Random.Range (1, 100) > 50) {
				m_iSwordId = 0;
			} else {
				
				m_iSwordId = GetRandomPower (EPowerCategory.Swords);
				
				// At full energy a roll of id 0 is redrawn once when another sword is bought; the
				// redraw may still give 0.
				if (Global.PlayerEnergy == m_iMaxEnergy && m_iSwordId == 0 && m_pszSwordsBonus.Count > 1) {
					m_iSwordId = GetRandomPower (EPowerCategory.Swords);
				}
			}
			
			Powerup powerup = new Powerup (EPowerCategory.Swords, m_iSwordId);
			powerup.AddPowerupToRootObject ();
			m_pszPowerupList.Add (powerup);
			// The countdown is refilled first and the base delay grown after. The first refill is
			// 1100 + 1 to 199, that is 1101 to 1299, and the base becomes 1230 for the next spawn.
			m_iBdSword = m_iSwordDelay + Random.Range (1, 200);
			m_iSwordDelay += 130;
			
			DelayNextBonus ();
		}
		
		// Potions follow the same selection rules as swords, except that Global.SpecialPower does
		// not hold them back.
		if (m_iBdPotion < 0 && m_pszPotionsBonus.Count > 0) {
			
			int potionId;
			
			if (Global.New_Potion > -1) {
				potionId = Global.New_Potion;
				Global.New_Potion = -1;
			} else if (Global.PlayerEnergy < 50 && ItemPaidStatus (EPowerCategory.Potions, 0) && Random.Range (1, 100) > 50) {
				potionId = 0;
			} else {
				potionId = GetRandomPower (EPowerCategory.Potions);
				
				if (Global.PlayerEnergy == m_iMaxEnergy && potionId == 0 && m_pszPotionsBonus.Count > 1) {
					potionId = GetRandomPower (EPowerCategory.Potions);
				}
			}
			
			Powerup powerup = new Powerup (EPowerCategory.Potions, potionId);
			powerup.AddPowerupToRootObject ();
			m_pszPowerupList.Add (powerup);
			m_iBdPotion = m_iPotionDelay + Random.Range (1, 200);
			m_iPotionDelay += 130;
			
			DelayNextBonus ();
		}
		
		if (m_iBdSpecial < 0 && m_pszSpecialBonus.Count > 0) {
			
			int specialId;
			// Specials have no energy bias: they use a pending Global.New_Special if set, or else
			// a uniform pick among the bought specials.
			if (Global.New_Special > -1) {
				specialId = Global.New_Special;
				Global.New_Special = -1;
			} else {
				specialId = GetRandomPower (EPowerCategory.Specials);
			}
			
			Powerup powerup = new Powerup (EPowerCategory.Specials, specialId);
			powerup.AddPowerupToRootObject ();
			m_pszPowerupList.Add (powerup);
			m_iBdSpecial = m_iSpecialDelay + Random.Range (1, 200);
			m_iSpecialDelay += 130;
			
			DelayNextBonus ();
		}
	}
	
	private void DelayNextBonus ()
	{
		// After any spawn, each countdown is raised to a floor. For example, a potion countdown at
		// 20 becomes 102, so the potion appears 103 ticks later instead of 21. Because the floors
		// differ, categories forced to their floors fire on successive ticks rather than together.
		m_iBdSword = Mathf.Max (101, m_iBdSword);
		m_iBdPotion = Mathf.Max (102, m_iBdPotion);
		m_iBdSpecial = Mathf.Max (103, m_iBdSpecial);
	}
	
	private bool ItemPaidStatus (EPowerCategory category, int itemId)
	{
		int _status = 0;
		switch (category) {
		case EPowerCategory.Swords:
				// itemId must be within the category's array; the callers here pass only 0.
				_status = m_pszPaidSwords [itemId];
				break;
		case EPowerCategory.Potions:
				_status = m_pszPaidPotions [itemId];
				break;
		case EPowerCategory.Specials:
				_status = m_pszPaidSpecials [itemId];
				break;
		}
		
		if (_status > 0) {
			return true;
		}
		
		return false;
	}
	
	private int GetRandomPower (EPowerCategory category)
	{
		int _power = -1;
		List<int> _list = null;
		switch (category) {
		case EPowerCategory.Swords:
				_list = m_pszSwordsBonus;
				break;
		case EPowerCategory.Potions:
				_list = m_pszPotionsBonus;
				break;
		case EPowerCategory.Specials:
				_list = m_pszSpecialBonus;
				break;
		}
		
		if (_list != null) {
			int _listCount = _list.Count;
			// Random.Range with int bounds excludes the upper bound, so each index 0 to Count-1 is
			// equally likely. Callers reach this only when the list is non-empty, and -1 comes
			// back only for a category outside the three.
			int _rndNum = Random.Range (0, _listCount);
			_power = _list [_rndNum];
		}
		
		return _power;
	}
	
	
	
	#region IEventListener implementation
	
	/// <summary>
	/// Registers the events.
	/// </summary>
	public void RegisterEvents ()
	{
		EventHandler.SharedInstance ().AddListener (EventId.EVENT_PLAYER_FALLING, this);
		EventHandler.SharedInstance ().AddListener (EventId.EVENT_PLAYER_PICKED_UP, this);
		EventHandler.SharedInstance ().AddListener (EventId.EVENT_GAME_OVER, this);
	}
	
	/// <summary>
	/// Uns the register events.
	/// </summary>
	public void UnRegisterEvents ()
	{
		EventHandler.SharedInstance ().RemoveListener (EventId.EVENT_PLAYER_FALLING, this);
		EventHandler.SharedInstance ().RemoveListener (EventId.EVENT_PLAYER_PICKED_UP, this);
		EventHandler.SharedInstance ().RemoveListener (EventId.EVENT_GAME_OVER, this);
	}
	
	/// <summary>
	/// Events the handler call back.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="data">Data.</param>
	public void EventHandlerCallBack (EventId type, object data)
	{
		switch (type) {
		case EventId.EVENT_PLAYER_FALLING:
		case EventId.EVENT_GAME_OVER:
				{
					// PlayerFalled has no Update case, so the countdowns stay frozen until a
					// pick-up.
					SetState (EPowerupManagerState.PlayerFalled);
				}

				break;

		case EventId.EVENT_PLAYER_PICKED_UP:
				{
					// A pick-up re-enters GameRunning, and the countdowns resume from where they
					// stopped.
					SetState (EPowerupManagerState.GameRunning);
				}

				break;
		}
	}
	
	#endregion
}
