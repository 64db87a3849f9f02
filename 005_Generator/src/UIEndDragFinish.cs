/*
 * Shows the cash won at the end of a drag race and its label, popping both in with a spring scale
 * animation. Flags guard Start and Awake so each body runs once, even when Add triggers them
 * before Unity does.
 */
using UnityEngine;
public class UIEndDragFinish : Menu
{

    public SpriteText lostMessage;
    public SpriteText newCash;
    public SpriteText newCashName;
    private bool awake = false;

    private CallBackButton button;

    public override void OnUpdateLanguage()
    {
    }

    public override void Start()
    {
        // Start can be reached from Add before Unity has called Awake, so it runs Awake itself
        // first.
        if (!awake)
        {
            this.Awake();
        }
        if (this.started)
        {
            return;
        }
        this.started = true;

        this.newCash.Hide(true);
        this.newCashName.Hide(true);
    }

    public override void Awake()
    {
        if (this.awake)
        {
            return;
        }


        base.Awake();


        this.awake = true;
    }


    public void Add(int cash, string name)
    {
        if (!this.started)
        {
            this.Start();
        }

        this.newCash.Hide(false);
        this.newCashName.Hide(false);

        // The format "#,###" writes nothing for zero, so zero is spelled out; 12500 becomes
        // "$12,500".
        if (cash == 0)
            this.newCash.Text = "$0";
        else
            this.newCash.Text = "$" + cash.ToString("#,###");

        this.newCashName.Text = name;

        AnimateScale.Do(this.newCash.gameObject, EZAnimation.ANIM_MODE.FromTo, Vector3.zero, Vector3.one, new EZAnimation.Interpolator(EZAnimation.spring), 0.7f, 0f, null, null);
        AnimateScale.Do(this.newCashName.gameObject, EZAnimation.ANIM_MODE.FromTo, Vector3.zero, Vector3.one, new EZAnimation.Interpolator(EZAnimation.spring), 0.7f, 0f, null, null);
    }
}
