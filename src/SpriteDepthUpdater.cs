/*
 * Draws lower sprites in front. Start records each child UISprite's depth relative to the lowest
 * one. Each frame, or once through UpdateOnce, every sprite's depth becomes its offset plus the
 * object's world y times -1000, rounded. The component also runs in edit mode.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class SpriteDepthUpdater : MonoBehaviour
{
    private UISprite[] _sprites;
    private int[] _originalDepths;

    void Start()
    {
        _sprites = gameObject.GetComponentsInChildren<UISprite>();

        // With no sprites, _originalDepths stays null, but the depth loop then runs zero times.
        if (_sprites.Length <= 0)
            return;
        
        var y = new List<int>();
        
        foreach (var sprite in _sprites)
        {
            y.Add(sprite.depth);
        }

        // Example: depths 5, 7 and 9 become offsets 0, 2 and 4. A sprite flagged
        // doNotModifyBaseDepth keeps its absolute depth as its offset.
        var min = y.Min(x => x);

        for (var i = 0; i < y.Count; i++)
        {
            if(_sprites[i].doNotModifyBaseDepth)
                continue;
            
            y[i] -= min;
        }
        
        _originalDepths = y.ToArray();
    }

    void Update()
    {
        SetDepthToYPosition();
    }

    public void UpdateOnce()
    {
        SetDepthToYPosition();
        // Disabling the component stops Update, leaving depths fixed at this one placement.
        enabled = false;
    }

    public void SetDepthToYPosition()
    {
        // Example: y 0.25 gives -250 and y -0.5 gives 500, so a lower position gets a higher
        // depth.
        var newDepth = Mathf.RoundToInt(transform.position.y * -1000);
        for (int i = 0; i < _sprites.Length; i++)
        {
            _sprites[i].depth = _originalDepths[i] + newDepth;
        }
    }
    
    void OnDrawGizmos ()
    {
        Gizmos.color = Color.cyan;
        // Draws a short horizontal cyan line, 0.2 units wide, through the object's position.
        var lineStart = transform.position;
        lineStart.x -= 0.1f;
        var lineEnd = transform.position;
        lineEnd.x += 0.1f;
        Gizmos.DrawLine(lineStart, lineEnd);
    }
}
