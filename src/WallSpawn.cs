/*
 * Drops blocks and pickups into a grid of columns of fixed width. A timer in Update does one of
 * two things: it drops a full row with one random gap, or it drops a single piece at a wandering
 * column, which is pulled toward any column that lags four or more behind the tallest. SpawnBlock
 * creates the piece, applies the selected style's sprite and colour, and counts blocks per column
 * in currentheigths. Later drops and the low-column search both read those counts. Each drop
 * shortens the interval and raises gravity. In network play the server broadcasts drops by RPC,
 * and once every ghost is dead and it has lost too, it makes all peers count down and return to
 * the menu.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Needs scene objects named Blocks and Pickups, and Player_Obj for ghosts. GameObject.Find returns
/// null for a missing name, and reading .transform on it then throws.
/// </summary>
public class WallSpawn : MonoBehaviour {


    // Use this for initialization
    void Start ()
    {
        spawnpoint = gameObject.transform;

        parentobj_block = GameObject.Find("Blocks").transform;
        parentobj_pickup = GameObject.Find("Pickups").transform;

        // Sized here, which replaces any values set in the inspector. There is one entry per
        // column, counting the blocks SpawnBlock has assigned to that column.
        currentheigths = new int[GameSceenWidth];

        if (Network.isClient || Network.isServer)
        {
            network_View = gameObject.GetComponent<NetworkView>();
        }
        else
        {
            // Offline the view is removed and network_View stays null, so only server-only paths
            // may call RPCs through it.
            Destroy(GetComponent<NetworkView>());
        }
	}
    #region Properties
    public FallBlock[] BlockTypes;

    public GameObject Pickup;


    public BlockDefine[] blocks;

    //Timer for brick spawn
    public float timeperbrick = 3f;

    public int GameSceenWidth = 15;

    private Transform parentobj_block;
    private Transform parentobj_pickup;

    private Transform spawnpoint;

    public static int sGameSceenWidth = 0;

    /// <summary>
    /// Starts above any interval so the first Update drops immediately.
    /// </summary>
    private float pasttime = 100f;

    private int lastoffset = 0;

    public int[] currentheigths;

    public float timemultiplier = 0.001f;

    public float gravitymultiplier = 0.004f;
    public float currentGravity = 1f;

    [HideInInspector]
    public NetworkView network_View;

    [HideInInspector]
    public bool enabledScript = true;

    public GameObject PlayerGhost;

    /// <summary>
    /// These statics outlive scene loads, which is why Update resets the countdown before loading
    /// the menu.
    /// </summary>
    public static List<PlayerGhost> playerghosts = new List<PlayerGhost>();
    public static bool returntomenu = false;
    public static float timeuntilmenu = 10;


    public Color[] colors;

    /// <summary>
    /// Serializable so the shop styles are filled in through the inspector. An empty colors array
    /// means the shared colors list is used instead.
    /// </summary>
    [System.Serializable]
    public class BlockDefine{
        public string name;
        public Sprite shopImage;
        public Sprite sprite;
        public int costs ;
        public bool useColor;
        public Color[] colors;
        public bool unlocked;
    }
    #endregion
    void Awake()
    {
        // Awake runs before any Start, so other scripts can read the width from this static during
        // their own Start.
        sGameSceenWidth = GameSceenWidth;
    }
    // Update is called once per frame
    void Update ()
    {
        // This countdown runs before the enabled and pause checks, so it keeps going even when
        // spawning has stopped.
        if(returntomenu) timeuntilmenu -= Time.deltaTime;
        if (timeuntilmenu < 0) {
            Network.Disconnect();
            returntomenu = false;
            timeuntilmenu = 10;
            Application.LoadLevel("menu");
        }

        if (!enabledScript) return;
        // Only non-servers stop on loss or pause. The server keeps dropping after its own loss
        // until every ghost is dead.
        if (!Network.isServer)
        {
            if (GameManager.LostGame) return;

            if (GameManager.Pause) return;

        }
        else if(!returntomenu && CheckIfAllAreDead()){
            // An empty ghost list counts as all dead, so a server with no ghosts starts the menu
            // countdown as soon as it loses.
            if(GameManager.LostGame){
                returntomenu = true;
                timeuntilmenu = 10;
                network_View.RPC("GoToMenu",RPCMode.Others);
            }
        }
 

        pasttime += Time.deltaTime;
        if (timeperbrick <= pasttime)
        {
            if(GameManager.CurrentGameMode == GameManager.GameMode.FitTheGap){
                int gapPosition = Random.Range(0,GameSceenWidth); // Returns x, 0<= x <GameSceenWidth.
                for(int i=0;i < GameSceenWidth;i++){
                    Vector3 position = spawnpoint.position + new Vector3(i+0.5f,0,0);
                    if(i == gapPosition){
                        // With ints, Random.Range excludes the upper bound, so values 0..4 put a
                        // pickup in the gap about one row in five. Otherwise the gap stays empty.
                        if (Mathf.RoundToInt(Random.Range(0, 5)) == 2)
                        {
                            GameObject obj;
                            obj = Instantiate(Pickup, position, Quaternion.identity) as GameObject;
                            obj.SetActive(true);
                            obj.transform.parent = parentobj_pickup;
                            var pickup = obj.GetComponent<Pickup>();
                            pickup.gravity = currentGravity*0.02f;
                        }
                    }else{
                        var BlockGravity = SpawnBlock(0,position,currentGravity*0.02f);
                        // Overrides the column count that SpawnBlock has just assigned to this
                        // block.
                        BlockGravity.stopfalling = -20;
                    }
                }
                GameManager.Score += 1;
            }else{
                // Rounding a float range halves the odds of the end ids. With three types, ids 0,
                // 1 and 2 come up about 25%, 50% and 25% of the time.
                var whichbrick = Mathf.RoundToInt(Random.Range(0f,BlockTypes.Length-1f));

                //Splits the spawnpoint in multiple fields
                lastoffset += Mathf.RoundToInt(( Random.Range(1f, GameSceenWidth*10 + 1f) -1f )/10f);
                while(lastoffset > GameSceenWidth) lastoffset-=GameSceenWidth;

                 var brickspawnpoint = spawnpoint.position;
                // After the wrap, lastoffset lies in 0..GameSceenWidth. For example, offset 3 puts
                // x at spawnpoint + 2.5, which GetArrayIndex maps to column 2.
                brickspawnpoint.x += lastoffset-0.5f;
                //Check for pickupspawn



                if (Mathf.RoundToInt(Random.Range(0, 10)) == 2)
                {
                    // Ints 0..9 make about one drop in ten a pickup. This pickup keeps its prefab
                    // gravity because none is assigned here.
                    GameObject obj;
                    obj = Instantiate(Pickup, brickspawnpoint, Quaternion.identity) as GameObject;
                    obj.SetActive(true);
                    obj.transform.parent = parentobj_pickup;
                }
                else
                {
                    //Spawn blocks smarter
                    var lowest = GetLaggingColumn();
                    if (lowest >= 0)
                    {
                        // Together with the next line this moves x to spawnpoint + lowest + 0.5,
                        // replacing the random column. For example, lowest 4 lands in column 4.
                        brickspawnpoint.x += lowest+1f;
                        brickspawnpoint.x -= lastoffset;
                    }

                    // RPCMode.All runs SpawnBlock on every peer, the server included, with the
                    // same id, position and gravity.
                    if(Network.isServer) network_View.RPC("SpawnBlock", RPCMode.All, whichbrick, brickspawnpoint,(currentGravity * 0.02f));
                    else SpawnBlock(whichbrick, brickspawnpoint, (currentGravity * 0.02f));
                }
            }

            //Does not allow lower than 1s
            if (this.timeperbrick > 1) // if true then lower time per brick
                {
                    // Each drop cuts the interval by timemultiplier until it reaches 1 s or less.
                    // Starting at 3 s with steps of 0.001, that takes about 2000 drops.
                    this.timeperbrick -= this.timemultiplier;
                }


            // Gravity has no cap: at 0.004 per drop it rises by 1 every 250 drops, and pieces
            // receive it scaled by 0.02.
            currentGravity += (gravitymultiplier);


            // Reset to zero rather than reduced by the interval, so any time that overshot the
            // interval is dropped.
            pasttime = 0;

        }
    }

    public bool CheckIfAllAreDead()
    {
        //Check if all ghost are dead
        foreach (var g in playerghosts)
        {
            if (!g.dead) return false;
        }
        return true;
    }


    //return the article from xspawnpoint, used for blocks
    public int GetArrayIndex(float x_pos)
    {
        // Gives the distance from the spawnpoint less half a cell. For example, x = spawn + 2.5
        // gives 2, and x left of the spawnpoint gives a negative index.
        var index = x_pos - gameObject.transform.position.x - 0.5f;

        return Mathf.RoundToInt(index);
    }
    public int GetLaggingColumn()
    {
        var maximum = 0;

        foreach(var i in currentheigths)
        {
            if (i >= maximum) maximum = i;
        }

        // Steering only starts once some column reaches 4. A column then qualifies if it is at
        // least 4 below the tallest.
        if (maximum >= 4)
        {
            List<int> indexs = new List<int>();
            for (var i = 0; i < currentheigths.Length; ++i)
            {

                if (currentheigths[i] <= maximum - 4)
                {
                    indexs.Add(i);
                }
            }

            if (indexs.Count > 0)
            {
                if (indexs.Count == 1)
                    return indexs[0];
                else
                {
                    // With ints, Range(0, n) gives any of the n lagging columns.
                    return indexs[Random.Range(0, indexs.Count)];
                }

            }
        } 
        // -1 tells Update to keep its random column.
        return -1;

    }
    [RPC]
    public BlockGravity SpawnBlock(int brickid, Vector3 postion,float gravity)
    {
      
        // brickid must index BlockTypes. The row spawner passes 0 and uses the returned value
        // directly, so type 0 needs BlockGravity on its root.
        var obj = Instantiate(BlockTypes[brickid].brickobj, postion, Quaternion.identity) as GameObject;
        obj.transform.parent = parentobj_block;

        BlockGravity BlockGravity = obj.GetComponent<BlockGravity>();
        var renderer = obj.GetComponent<SpriteRenderer>();
        var selected = Settings.SelectedBlockStyle;
        var color = Color.white;
        // One colour is picked per call, and every part of the piece shares it.
        if (blocks[selected].useColor)
        {
            if (blocks[selected].colors.Length == 0) // take color from the color list
                color = colors[Random.Range(0, colors.Length)];
            else
                color = blocks[selected].colors[Random.Range(0, blocks[selected].colors.Length)];// From own list
        }

        //Change the command, currently set only for brick single objects
        if (renderer != null)
        {
            renderer.sprite = blocks[selected].sprite;
        }
        if (BlockGravity != null)
        {
            BlockGravity.gravity = gravity;
            if (blocks[selected].useColor)
               BlockGravity.GetComponent<Renderer>().material.color = color;
            int index = GetArrayIndex(BlockGravity.gameObject.transform.position.x);
            // Takes the column's count before this block and then increments it, so blocks in one
            // column get 0, 1, 2 and so on. A block left of the columns (offset 0) is destroyed
            // instead; no position maps right of them.
            if (index < 0) Destroy(obj);
            else {
                BlockGravity.stopfalling = currentheigths[index];
                currentheigths[index] += 1;
            }
        } else
        {
            //Just for the multiple blocks
            var blockgravity = obj.GetComponentsInChildren<BlockGravity>();
            foreach(BlockGravity i in blockgravity)
            {
                i.gravity = gravity;
                if (blocks[selected].useColor)
                   i.GetComponent<Renderer>().material.color = color;
                int index = GetArrayIndex(i.gameObject.transform.position.x);
                // Parts that map outside 0..GameSceenWidth-1 are destroyed instead of counted.
                if (index < 0) Destroy(i.gameObject);
                else if(index < GameSceenWidth) {
                    i.stopfalling = currentheigths[index];
                    currentheigths[index] += 1;
                }
                else
                {
                    Destroy(i.gameObject);
                }
            }
            var sprite = obj.GetComponentsInChildren<SpriteRenderer>();
            foreach(SpriteRenderer i in sprite)
            {
                i.sprite = blocks[selected].sprite;
            }
        }

        // Null for multi-part prefabs, because their BlockGravity components sit only on the
        // children.
        return BlockGravity;
    }
    [RPC]
    public void SpawnCharacterGhost()
    {
        
        // The ghost is created in network group 2. SetGhost then goes to all peers with the view
        // id, player name and character, so every copy is set up the same way.
        var obj = (GameObject)Network.Instantiate(PlayerGhost, GameObject.Find("Player_Obj").transform.position, Quaternion.identity,2);
        var net_obj = obj.GetComponent<NetworkView>();
        net_obj.RPC("SetGhost",RPCMode.All, net_obj.viewID.ToString(), Settings.multiplayer_name,PlayerPrefs.GetInt("selected_character"));
        // Only the local list gains the new ghost here. RefreshGhostList rebuilds the list from
        // every PlayerGhost in the scene.
        playerghosts.Add(net_obj.GetComponent<PlayerGhost>());
    }
    [RPC]
    public void GoToMenu()
    {
        // Starts the 10 s countdown that Update turns into a disconnect and a menu load.
        timeuntilmenu = 10;
        returntomenu = true;
    }
     
    public static void RefreshGhostList()
    {
        playerghosts.Clear();
        foreach(var i in FindObjectsOfType(typeof(PlayerGhost))){
            if(i != null)
                playerghosts.Add((PlayerGhost)i);
        }

    }
    public void SaveBlocks()
    {
        for (var i = 0; i < blocks.Length; ++i)
        {
            var block =blocks[i];
            // Keys use the array index, so reordering blocks changes which style reads as
            // unlocked.
            PlayerPrefs.SetInt("blocks." + i, block.unlocked ?1:0);
        }
    }
    public void LoadBlocks()
    {
        //Load Settings
        for (var i = 0; i < blocks.Length; ++i)
        {
            var block = blocks[i];
            // A missing key reads as 0, so styles default to locked, and index 0 is forced
            // unlocked afterwards.
            block.unlocked = PlayerPrefs.GetInt("blocks." + i) > 0 ? true : false;
        }

        //First Block should never be locked
        blocks[0].unlocked = true;

    }
}
public enum UnlockStatus
{
    LOCKED,
    UNLOCKED,
    SELECTED
}
