/*
 * Wraps one instantiated job or employee button prefab. The constructor looks up its child
 * widgets, starts it with the glow hidden, the job icon and flash off and the pulse stopped, and
 * routes presses on the square to the subclass's OnPressed. Callers then drive its look through
 * Selected, PulseEnabled and SetGlowColor. They fill it with either an employee portrait via
 * ShowEmployeeSprite or a job icon via ShowSpriteForJob. The square's colour flash follows
 * selection only when isJobItem is set.
 */
using UnityEngine;
using Talbedex;
using MetaFiz;

using Extensions = Talbedex.Extensions;

public abstract class BrewMenuJobAssignmentItem
{
    protected UISlicedSprite _glow;
    protected UISlicedSprite _square;
    protected UISprite _sprite;
    protected TweenColor _spriteFlash;
    protected UISlicedSprite _highlight;
    public GameObject PrefabGo { get; private set; }
    public VCButtonBase VCButton { get; private set; }

    protected bool _selected;

    protected CharacterSprite _characterSprite;
    protected AlphaPulse _pulse;

    public bool isJobItem;

    public BrewMenuJobAssignmentItem(Transform parent)
    {
        PrefabGo = Utils.InstantiateGameObject("Prefabs/Components/JobEmployeeItem", parent);

        _glow = PrefabGo.transform.Find("glow").GetComponent<UISlicedSprite>();
        _square = PrefabGo.transform.Find("square").GetComponent<UISlicedSprite>();
        _sprite = PrefabGo.transform.Find("sprite").GetComponent<UISprite>();
        _spriteFlash = PrefabGo.transform.Find("square").GetComponent<TweenColor>();
        _highlight = PrefabGo.transform.Find("highlight").GetComponent<UISlicedSprite>();

        // The pulse component lives on the glow object, so disabling it and zeroing the glow alpha
        // keeps the glow invisible until PulseEnabled is set to true.
        _pulse = _glow.gameObject.GetComponent<AlphaPulse>();
        _pulse.enabled = false;
        _glow.alpha = 0;

        _sprite.enabled = false;
        _spriteFlash.enabled = false;

        VCButton = _square.gameObject.GetComponent<VCButtonNgui>();

        // Press events are subscribed rather than clicks, so OnPressed is called on both the down
        // and the up edge and must check the pressed flag itself.
        UIEventListener.Get(_square.gameObject).onPress += OnPressed;
    }

    protected abstract void OnPressed(GameObject go, bool pressed);

    public GameObject GlowGo { get { return _glow.gameObject; } }

    public virtual bool Selected
    {
        get { return _selected; }

        set
        {
            _selected = value;

            if (value)
            {
                _square.color = NGUITools.ParseColor("fff668");
                if (_highlight != null)
                    _highlight.alpha = 1f;
            }
            else
            {
                _square.color = Color.white;
                if (_highlight != null)
                    _highlight.alpha = 0f;
            }

            // The flash tween is toggled only for job items; for other items it keeps the disabled
            // state the constructor gave it.
            if (isJobItem)
                _spriteFlash.enabled = value;
        }
    }

    public Color GlowColor { get { return _glow.color; } }

    public void SetGlowColor(string hex)
    {
        SetGlowColor(NGUITools.ParseColor(hex));
    }

    public void SetGlowColor(Color col)
    {
        _glow.color = col;
    }

    public bool PulseEnabled
    {
        set
        {
            if (value)
                _glow.alpha = 1;
            else
                _glow.alpha = 0;

            _pulse.enabled = value;
        }
    }

    public void ShowEmployeeSprite(MetaEmployee employee)
    {
        // A null employee returns early, leaving any portrait already shown unchanged.
        if (employee == null)
            return;

        // The portrait is created and aligned once and then reused; later calls only repopulate
        // and rescale it, so switching employees does not stack sprites.
        if (_characterSprite == null)
        {
            _characterSprite = new CharacterSprite();
            _characterSprite.go.transform.parent = PrefabGo.transform;
            _characterSprite.AlignTo(new Vector3(0, 112, -1));
        }

        _characterSprite.Populate(employee);
        _characterSprite.ScaleAbsolute(2, true);
    }

    public virtual void ShowSpriteForJob(EBatchState job)
    {
        _sprite.enabled = true;
        _sprite.alpha = 1;

        // Any state other than the four job states hides the icon instead of leaving the previous
        // sprite name visible.
        if (job == EBatchState.Cleaning)
            _sprite.spriteName = "jobs_cleaning";
        else if (job == EBatchState.Fermenting)
            _sprite.spriteName = "jobs_fermenting";
        else if (job == EBatchState.MashingBoiling)
            _sprite.spriteName = "jobs_mashingboiling";
        else if (job == EBatchState.Packaging)
            _sprite.spriteName = "jobs_packaging";
        else
            _sprite.enabled = false;

        _sprite.ScaleAbsolute(1);
    }
}
