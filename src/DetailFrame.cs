/*
 * Keeps a hero detail panel current: each frame the profession label follows the hero's role type,
 * and Show/Hide toggle the panel and every child attribute widget's update flag.
 */
using UnityEngine;

public class DetailFrame : IFrame {
    UIGetHeroAttr[] attrs;
    public UILocalize profeesionLabel;
	public DetailFrame() {}
    protected override void Start()
    {
        base.Start();
        init();

    }
    void Awake()
    {
    }

    protected override void Update()
    {
        base.Update();
        // RoleType is read as a 1-based index, so RoleType 1 selects proessions[0].
        string professionKey = ProfessionDefine.proessions[Hero.MyHero.RoleType-1];
        if (professionKey != profeesionLabel.key)
        {
            profeesionLabel.Key = professionKey;
        }
    }
    void init()
    {
        // Called from Start, Show and Hide, so whichever runs first fills attrs.
        if (attrs == null) attrs = this.GetComponentsInChildren<UIGetHeroAttr>();
    }
    public override void Show() {
        init();
        this.gameObject.SetActive(true);
        base.Show();
        
        foreach (UIGetHeroAttr attr in attrs) {
            attr.m_Update = true;
        }
    }
    public override void Hide() {
        init();
        foreach (UIGetHeroAttr attr in attrs) {
            attr.m_Update = false;
        }
        base.Hide();
        this.gameObject.SetActive(false);
    }
}
