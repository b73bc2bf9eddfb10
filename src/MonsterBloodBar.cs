/*
 * Drives a health bar for the most recently appeared monster. It listens for appearance events
 * from GlobalTools, moves the hurt and death subscriptions to the new Health, and sets the slider
 * from current and maximum health. The bar hides itself while the end boss has appeared or the
 * boss bar is active.
 */
using UnityEngine;

public class MonsterBloodBar : MonoBehaviour {
    public UILabel lb_name;
    public UISlider2 slider;
    public GameObject bossBloodBar;
    private Health currentHealth;
    void Start()
    {
        GlobalTools.Instance.OnMonsterApear += OnMonsterApear;
        gameObject.SetActive(false);
    }


    void OnMonsterApear(Health h, string szName, int lv, int BarNum)
    {
        gameObject.SetActive(true);

        // Subscriptions are removed on death or when a newer monster appears.
        if (currentHealth != null)
        {
            currentHealth.OnHurt -= OnHurt;
            currentHealth.OnDie -= OnDie;
        }
        currentHealth = h;
        h.OnHurt += OnHurt;
        h.OnDie += OnDie;

        UpdateHeath(h);
    }

    void OnHurt(Health h)
    {
        UpdateHeath(h);
    }

    void OnDie(Health h)
    {
        UpdateHeath(h);
        // Unsubscribing after the last update leaves the bar showing the dead monster's final
        // values.
        h.OnHurt -= OnHurt;
        h.OnDie -=OnDie;
    }

    void UpdateHeath(Health h)
    {
        slider.Set(h.health, h.maxHealth);
    }

    /// <summary>
    /// Unity calls Update only while the object is active. Once the bar is hidden here, it stays
    /// hidden until OnMonsterApear activates it again.
    /// </summary>
    void Update()
    {
        if (GlobalTools.Instance.isEndBossAppear || (bossBloodBar != null && bossBloodBar.activeSelf))
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }
    void OnDestroy()
    {
        GlobalTools.Instance.OnMonsterApear -= OnMonsterApear;
    }
}
