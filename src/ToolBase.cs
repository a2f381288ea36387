/*
 * Shared behaviour for carriable tools. Physics stays off after Awake until the tool is dropped or
 * thrown. throwMe turns on solid collisions and pushes the tool. A hit, a catch or a drop turns
 * the collider back into a trigger and stops it. Update puts a flying tool on layer 11 for its
 * first half second, then on layer 10. The two sprite methods switch between the outlined ground
 * look and the carried look.
 */
using UnityEngine;


public abstract class ToolBase : MonoBehaviour
{
    public Sprite WithOutline;
    public Sprite WidthoutOutline;
    public bool airborn;
    public Rigidbody2D _rigidbody;
    public Collider2D _collider;
    public float airTime;
    
    /// <summary>
    /// Set in Awake; the sprite methods need it.
    /// </summary>
    protected SpriteRenderer _spriteRenderer;
    public AnimationCurve slowcurve;

    public abstract eToolType Type { get; }

    // change sprite with outline
    public void SetSpriteWithOutline()
    {
        // A missing outline sprite leaves both the sprite and the sorting layer unchanged.
        if (WithOutline == null)
        {
            return;
        }

        _spriteRenderer.sprite = WithOutline;
        _spriteRenderer.sortingLayerName = "ToolsOnGround";
    }

    // change sprite withoutline
    public void SetSpriteWithoutOutline()
    {
        if (WidthoutOutline == null)
        {
            return;
        }

        _spriteRenderer.sprite = WidthoutOutline;
        _spriteRenderer.sortingLayerName = "ToolPickedUp";
    }

    /// <summary>
    /// The tool gets a solid collider and a one-time push of dir × force. The push grows with stick
    /// tilt, because dir is not normalized.
    /// </summary>
    public void throwMe(Vector2 dir, float force)
    {
        _collider.isTrigger = false;
        _rigidbody.simulated = true;
        transform.SetParent(null);
        _rigidbody.AddForce(dir * force);
        SetSpriteWithOutline();
        airborn = true;
    }
    
    /// <summary>
    /// Unlike catchMe, this also turns physics on.
    /// </summary>
    public void DropMe()
    {
        _rigidbody.simulated = true;
        _collider.isTrigger = true;
        _rigidbody.velocity = Vector2.zero;
        airborn = false;
        airTime = 0;
        gameObject.layer = 10;
    }

    /// <summary>
    /// Physics stays as it was; velocity is zeroed and the air timer reset.
    /// </summary>
    public void catchMe()
    {
        _collider.isTrigger = true;
        _rigidbody.velocity = Vector2.zero;
        airborn = false;
        airTime = 0;
        gameObject.layer = 10;
    }

    /// <summary>
    /// Only a flying tool stops on impact; a resting tool ignores collisions.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (airborn)
        {
            catchMe();
        }
    }

    /// <summary>
    /// Turning off simulation keeps a newly made or carried tool from falling or moving until it is
    /// dropped or thrown.
    /// </summary>
    void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        _collider = GetComponent<Collider2D>();
        _rigidbody.simulated = false;
        _spriteRenderer = GetComponent<SpriteRenderer>();
    }
    void Start()
    {

    }
    
    // Update is called once per frame
    void Update()
    {
        if (airborn)
        {
            airTime += Time.deltaTime;
            // For the first 0.5 seconds of flight the tool sits on layer 11, then on layer 10, the
            // same layer a caught tool uses.
            if (airTime >= 0.5){
                gameObject.layer = 10;
            }
            else
            {
                gameObject.layer = 11;
            }
        } 

    }
}
