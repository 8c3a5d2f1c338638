/*
 * Mirrors players across the network. The local instance streams this player's position, velocity,
 * score and lost state, and remote instances apply what they receive and show a name label. It
 * exists only in networked games, and the local copy is hidden.
 */
using UnityEngine;
using System.Linq;

public class PlayerGhost : MonoBehaviour {

    public int score;
    public bool dead;

    protected Animator anim;

    public string[] Animations;

    public string ghost_name = "Unknown";

    void Awake()
    {
        // Outside a networked game the ghost removes itself.
        if (!Network.isServer && !Network.isClient)
        {
            Destroy(gameObject);
        }
        // Observing this component makes the NetworkView call OnSerializeNetworkView.
        GetComponent<NetworkView>().observed = this;
        anim = GetComponent<Animator>();

        if(GetComponent<NetworkView>().isMine)
        {
            GetComponent<SpriteRenderer>().enabled = false;
        }
    }


    void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
    {
        Vector3 pos = Vector3.zero;
        float velx = 0f;
        float vely = 0f;
        int score = 0;
        bool dead = false;

        if (stream.isWriting)
        {
            pos = GameObject.Find("Player_Obj").transform.position;
            // After death the player's Rigidbody2D is removed, so velocity stays zero.
            if (GameObject.Find("Player_Obj").GetComponent<Rigidbody2D>() != null)
            {
                velx = GameObject.Find("Player_Obj").GetComponent<Rigidbody2D>().velocity.x;
                vely = GameObject.Find("Player_Obj").GetComponent<Rigidbody2D>().velocity.y;
            }
            score = GameManager.Score;
            dead = GameManager.LostGame;


            this.score = score;
            this.dead = dead;


            // Writer and reader must serialize the same fields in the same order: position, score,
            // dead, then velocity.
            stream.Serialize(ref pos);
            stream.Serialize(ref score);
            stream.Serialize(ref dead);
            stream.Serialize(ref velx);
            stream.Serialize(ref vely);
        }
        else
        {
            stream.Serialize(ref pos);
            stream.Serialize(ref score);
            stream.Serialize(ref dead);
            stream.Serialize(ref velx);
            stream.Serialize(ref vely);

            transform.position = pos;
            this.score = score;
            this.dead = dead;

            GetComponent<Rigidbody2D>().velocity = new Vector2(velx, vely);
        }
    }
    void OnGUI()
    {
        if(!GetComponent<NetworkView>().isMine)
        {
            Vector3 pos3 = Camera.main.WorldToScreenPoint(transform.position);
            // Screen points have their origin at the bottom-left and GUI rectangles at the
            // top-left, so y is flipped.
            pos3.y = Screen.height - pos3.y;

            GUI.Label(new Rect(pos3.x, pos3.y, 500, 500), ghost_name);
        }
    }

    [RPC]
    public void SetGhost(string viewid, string s_name, int skin_id)
    {
        // Every ghost receives the call, and only the one whose view ID matches takes the name and
        // skin; an out-of-range skin index keeps the current animation.
        if (viewid == GetComponent<NetworkView>().viewID.ToString())
        {
            ghost_name = s_name;
            Characters charmanager = GameObject.Find("CharacterManager").GetComponent<Characters>();
            if (skin_id >= 0 && skin_id < charmanager.AllCharacters.Count())
            {
                GetComponent<Animator>().Play(charmanager.AllCharacters[skin_id].idleanim.name);
            }
        }
    }
}
