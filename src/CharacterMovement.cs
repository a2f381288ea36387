/*
 * Drives one player's character from Rewired input. Each Update reads movement and then the action
 * and throw buttons, and keeps any held tool pinned below the character. The trigger callbacks
 * fill three in-range lists of repairables, loose tools and spawn boxes. The action button reads
 * those lists to pick up a tool, take one from a box, repair an entity or drop the tool. Only one
 * tool is held at a time, in _inventoryItem, and other characters read that field to avoid taking
 * a tool someone already holds.
 */
using Rewired;
using System.Collections.Generic;
using UnityEngine;

public class CharacterMovement : MonoBehaviour
{

    /// <summary>
    /// These lists gain an entry on trigger enter and lose it on trigger exit, in order of entry,
    /// so the earliest entry wins when several qualify.
    /// </summary>
    public List<RepairableEntityBase> _repairablesInRange = new List<RepairableEntityBase>();
    public List<ToolBase> _toolsInRange = new List<ToolBase>();
    public List<ItemSpawnBox> _spawnBoxesInRange = new List<ItemSpawnBox>();

    public int playerID;
    public float MovementSpeed;

    /// <summary>
    /// Null means empty hands; every action branch first tests this field.
    /// </summary>
    public ToolBase _inventoryItem;
    public Collider2D TriggerCollider;

    private Rigidbody2D _rigidBody;
    private Player player;

    public float maxCharge = 2;
    private Vector3 startPosition;


    public GameObject aimIndicator;
    public UnityEngine.Vector2 aimVector;
    public float charge;
    public float maxsize = 0.05f;

    void PlayerInput()
    {
        MovementInput();
        MiscInput();
    }

    /// <summary>
    /// Action does one thing per press. With empty hands a loose tool in range is taken before a
    /// box is used. With a tool and any repairable in range it tries to repair; if none of them
    /// needs this tool, nothing happens and the tool is kept.
    /// </summary>
    private void MiscInput()
    {
       
        if (player.GetButtonDown("Action"))
        {
            // pickup tool
            if (_inventoryItem == null)
            {
                //fliped the order here in order to prioritize picking up stuff from the ground
                if (!TryPickupTool())
                {
                    TrySpawnTool();
                }
            }
            // repear or drop tool
            else
            {
                // repear
                if (_repairablesInRange.Count > 0)
                {
                    TryRepair();
                }
                // drop
                else
                {
                    DropTool();
                }
            }
        }

        if (player.GetButton("throw") && _inventoryItem != null)
        {
            // Charge grows by frame time while throw is held and caps at maxCharge, so the default
            // of 2 is reached after two seconds.
            charge = Mathf.Min(charge + Time.deltaTime, maxCharge);
            //aim
            aimIndicator.SetActive(true);

            float yval = player.GetAxis("Aim Vertical");
            float xval = player.GetAxis("Aim Horizontal");
            // Vector2.Angle gives an unsigned 0 to 180 degrees from up, so the angle is negated
            // when aiming right to turn the indicator clockwise; aiming (1,0) gives -90.
            float angle = UnityEngine.Vector2.Angle(UnityEngine.Vector2.up, new Vector2(xval, yval));
            if (xval > 0)
            {
                angle = angle * -1;
            }
            aimIndicator.transform.eulerAngles = new UnityEngine.Vector3(0, 0, angle);
        }
        else
        {
            aimIndicator.SetActive(false);
        }

        if (player.GetButtonUp("throw") && _inventoryItem != null)
        {
            //throw
            transform.localScale = new UnityEngine.Vector3(1, 1, 1);
            aimIndicator.SetActive(false);
            float yval = player.GetAxis("Aim Vertical");
            float xval = player.GetAxis("Aim Horizontal");
            float angle = UnityEngine.Vector2.Angle(UnityEngine.Vector2.up, new Vector2(xval, yval));
            if (xval > 0)
            {
                angle = angle * -1;
            }

            // Force is 1800 plus up to another 1800 scaled by charge. With maxCharge 2 and charge
            // 1 it is 1800 + 900 = 2700; full charge gives 3600. The thrown tool leaves the range
            // list and the hands, so the next press cannot take it back right away.
            _inventoryItem.throwMe(new Vector2(xval, yval), 30f * 60 + (30f * 60) * (charge / maxCharge));

            charge = 0;
            _toolsInRange.Remove(_inventoryItem);
            _inventoryItem = null;
        }

        
    }
    /// <summary>
    /// Also sets which side the pickup trigger faces. Left or right shifts it 0.5 to that side.
    /// When the vertical input is larger it moves instead to 0.5 above or 1.5 below, so input (0.3,
    /// -0.8) ends at (0, -1.5). Zero input keeps the last offset.
    /// </summary>
    void MovementInput()
    {
        float speed = MovementSpeed * Time.deltaTime;
        Vector2 movementInput = Vector2.zero;
        movementInput.x = player.GetAxis("Move Horizontal");
        movementInput.y = player.GetAxis("Move Vertical");

        //look direction
        
        float offsetX = TriggerCollider.offset.x;
        float offsetY = TriggerCollider.offset.y;
        if (movementInput.x < 0)
        {
            GetComponent<SpriteRenderer>().flipX = false;
            offsetX = -0.5f;
            offsetY = 0;
        }
        if (movementInput.x > 0)
        {
            
            GetComponent<SpriteRenderer>().flipX = true;
            offsetX = 0.5f;
            offsetY = 0;
        }
        if (movementInput.y > 0 && (Mathf.Abs(movementInput.y) > Mathf.Abs(movementInput.x)))
        {
            
            offsetY = 0.5f;
            offsetX = 0;
        }
        if (movementInput.y < 0 && (Mathf.Abs(movementInput.y) > Mathf.Abs(movementInput.x)))
        {
            
            offsetY = -1.5f;
            offsetX = 0;
        }
        Debug.Log($"xval: {movementInput.x}, yval: {movementInput.y}");
        TriggerCollider.offset = new Vector2(offsetX, offsetY);
        // The animator gets the raw stick magnitude, so a small tilt plays a slower animation.
        GetComponent<Animator>().SetFloat("speed",movementInput.magnitude);

        // After normalizing, the push has the same size for any tilt, scaled by speed and frame
        // time. Zero input stays zero and adds no force.
        movementInput.Normalize();
        movementInput *= speed;
        _rigidBody.AddForce(movementInput);
    }

    bool TryPickupTool()
    {
        if (_toolsInRange.Count == 0)
        {
            return false;
        }
        //pickup one tool
        foreach (ToolBase tool in _toolsInRange)
        {
            // The first tool in range that no other player holds is the one taken.
            if (TryPickupTool(tool))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Searches every character in the scene on each attempt. A tool caught in mid-flight is
    /// stopped by catchMe so it stops moving as a thrown object.
    /// </summary>
    bool TryPickupTool(ToolBase tool)
    {
        // A tool held by another player stays in that player's hands.
        foreach (CharacterMovement other in FindObjectsOfType<CharacterMovement>())
        {
            if (other._inventoryItem == tool)
            {
                return false;
            }
        }

        _inventoryItem = tool;
        _inventoryItem.SetSpriteWithoutOutline();
        if (_inventoryItem.airborn)
        {
            _inventoryItem.catchMe();
        }

        return true;
    }

    bool TrySpawnTool()
    {
        if (_spawnBoxesInRange.Count == 0)
        {
            return false;
        }
        //spawn one tool
        foreach (ItemSpawnBox spawnBox in _spawnBoxesInRange)
        {
            if (TrySpawnTool(spawnBox))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Always succeeds, so the first box in range always supplies the tool.
    /// </summary>
    bool TrySpawnTool(ItemSpawnBox spawnBox)
    {
        _inventoryItem = spawnBox.Activate();
        _inventoryItem.SetSpriteWithoutOutline();

        return true;
    }



    /// <summary>
    /// The tool is reset as caught, its physics switched on, shown with its outline and placed at
    /// the character. It stays in _toolsInRange while the character still overlaps it.
    /// </summary>
    void DropTool()
    {
        _inventoryItem.catchMe();
        _inventoryItem._rigidbody.simulated = true;
        _inventoryItem.SetSpriteWithOutline();
        _inventoryItem.gameObject.SetActive(true);
        _inventoryItem.transform.position = transform.position;

        _inventoryItem = null;
    }

    // true if able to repair with tool
    bool TryRepair()
    {
        // not able to repair wothout tool
        if (_inventoryItem == null)
        {
            return false;
        }

        if (_repairablesInRange.Count == 0)
        {
            return false;
        }

        foreach (RepairableEntityBase repearableEntity in _repairablesInRange)
        {
            if (TryRepair(repearableEntity))
            {
                // succeed
                return true;
            }
        }

        return false;
    }

    // true if able to repair with tool
    bool TryRepair(RepairableEntityBase targetEntity)
    {
        if (!targetEntity.IsToolNeeded(_inventoryItem.Type))
        {
            return false;
        }

        targetEntity.Repair();

        GameObject.Destroy(_inventoryItem.gameObject);
        _toolsInRange.Remove(_inventoryItem);
        _inventoryItem = null;

        return true;
    }

    void Awake()
    {
        // get player from id
        player = ReInput.players.GetPlayer(playerID);

        _rigidBody = GetComponent<Rigidbody2D>();

        startPosition = transform.position ;
    }

    private void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        PlayerInput();

        // The held tool follows the character 0.4 units below its position each frame.
        if (_inventoryItem != null)
        {
            _inventoryItem.transform.position = transform.position - new UnityEngine.Vector3(0,0.4f);
        }
    }

    /// <summary>
    /// One collider may carry several of these components and is then added to each matching list.
    /// The highlight is shown only if the held tool matches at the moment of entry.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        RepairableEntityBase repairableEntity = col.gameObject.GetComponent<RepairableEntityBase>();
        if (repairableEntity)
        {
            _repairablesInRange.Add(repairableEntity);

            if (_inventoryItem != null && repairableEntity.IsToolNeeded(_inventoryItem.Type))
            {
                repairableEntity.SetBubbleHighlight(true);
            }
        }

        ToolBase tool = col.gameObject.GetComponent<ToolBase>();
        if (tool)
        {
            _toolsInRange.Add(tool);
        }

        ItemSpawnBox toolSpawner = col.gameObject.GetComponent<ItemSpawnBox>();
        if (toolSpawner)
        {
            _spawnBoxesInRange.Add(toolSpawner);
        }
    }

    /// <summary>
    /// Leaving always removes the highlight, whatever the character holds.
    /// </summary>
    private void OnTriggerExit2D(Collider2D col)
    {
        RepairableEntityBase repairableEntity = col.gameObject.GetComponent<RepairableEntityBase>();
        if (repairableEntity)
        {
            _repairablesInRange.Remove(repairableEntity);

            repairableEntity.SetBubbleHighlight(false);
        }

        ToolBase tool = col.gameObject.GetComponent<ToolBase>();
        if (tool)
        {
            _toolsInRange.Remove(tool);
        }

        ItemSpawnBox toolSpawner = col.gameObject.GetComponent<ItemSpawnBox>();
        if (toolSpawner)
        {
            _spawnBoxesInRange.Remove(toolSpawner);
        }
    }
}
