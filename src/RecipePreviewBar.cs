/*
 * Drives one preview bar prefab: a slider whose fill colour tweens, a shadow sized to the fill,
 * and two range swatches placed along the bar. Widths come from the slider's full width, read once
 * in Init, and every percentage is a fraction of that width.
 */
using UnityEngine;
using Talbedex;
using MetaFiz;

public class RecipePreviewBar {
    const float kTweenTime = 0.25f;

    GameObject _go;
    UISlider _bar;
    UIFilledSprite _barSprite;
    UISprite _barShadow;
    UISprite _rangeSwatch;
    UISprite _rangeSwatch2;
    float _maxWidth;

    public RecipePreviewBar(GameObject barGo) {
        Init( barGo );
    }

    void Init(GameObject barGo) {
        _go = barGo;
        _bar = _go.transform.Find( "BarGroup/Bar" ).GetComponent<UISlider>();
        _barSprite = _go.transform.Find( "BarGroup/Bar/Foreground" ).GetComponent<UIFilledSprite>();
        _barShadow = _go.transform.Find( "BarGroup/Bar/Shadow" ).GetComponent<UISprite>();
        _rangeSwatch = _go.transform.Find( "BarGroup/RangeSwatch" ).GetComponent<UISprite>();
        _rangeSwatch2 = _go.transform.Find( "BarGroup/RangeSwatch2" ).GetComponent<UISprite>();

        _maxWidth = _bar.fullSize.x;
    }

    public void SetBarColor(string color) {
        var c = NGUITools.ParseColor( color, 0 );

        TweenColor.Begin( _barSprite.gameObject, kTweenTime, c );
    }

    public void SetRange(float minPercent, float maxPercent, string color, string color2) {
        SetRangeHelper( _rangeSwatch, minPercent, maxPercent, color );
        SetRangeHelper( _rangeSwatch2, minPercent, maxPercent, color2 );
    }

    void SetRangeHelper( UISprite rangeSwatch, float minPercent, float maxPercent, string color ) {
        var t = rangeSwatch.transform.localPosition;
        // The swatch starts at minPercent of the bar plus 2 and spans (max - min) of it: with
        // width 400 and a range of 0.25 to 0.5 it sits at x 102 and is 100 wide.
        rangeSwatch.transform.localPosition = new Vector3( _maxWidth * minPercent + 2, t.y, t.z );

        var s = rangeSwatch.transform.localScale;
        rangeSwatch.transform.localScale = new Vector3( (maxPercent - minPercent) * _maxWidth, s.y, s.z );

        TweenColor.Begin( rangeSwatch.gameObject, kTweenTime, NGUITools.ParseColor( color, 0 ) );
    }

    public void Set(float val, string color) {
        Value = val;
        SetBarColor( color );
    }

    public bool Active {
        set { _go.SetVisible( value ); }
    }

    public float Value {
        get { return _bar.sliderValue; }
        set {
            // Clamped to 0..1 before the slider and shadow use it, so 1.4 becomes 1.
            value = value.Clamp( 0, 1 );
            _bar.sliderValue = value;

            var s = _barShadow.transform.localScale;
            // A near-zero value gives the shadow zero width instead of the 2-unit extra; otherwise
            // a width of 400 at 0.5 gives 202.
            if( Utils.Approx( value, 0 ) ) {
                _barShadow.transform.localScale = new Vector3( 0, s.y, s.z );
            } else {
                _barShadow.transform.localScale = new Vector3( _maxWidth * value + 2, s.y, s.z );
            }
            // Setting any value makes the bar visible.
            Active = true;
        }
    }

    public GameObject Go {
        get { return _go; }
    }
}
