/*
 * Runs a duel encounter. Touching the enemy starts its dialogue and freezes the player, and the
 * duel begins once that dialogue finishes. Win or Lose, called from outside, ends the encounter. A
 * true kill flag makes later touches do nothing.
 */
using UnityEngine;

public class CardEnemy : MonoBehaviour
{
  /// <summary>
  /// Also written by EnemyList.Set; when true, the trigger ignores the player.
  /// </summary>
  public bool kill;
    public EnemySob enemySob;
    bool fighting;
    public string dialogue;
    bool flag2;
   private void Update()
   {


        if (fighting)
        {
            // Zeroed every frame while fighting, so the player stays put through the dialogue and
            // the duel.
            Player.Instance.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // flag2 limits InitDuel to one call per encounter, even if finish is true on many
            // frames.
            if (Dialogue.Instance.finish&&!flag2)
                {
                    DuelManager.instance.InitDuel(enemySob, this);
                    flag2 = true;
                }
            
        }
   }

   private void OnTriggerEnter2D(Collider2D collision)
   {
      if (collision!=null && collision.gameObject.CompareTag("Player")&&!kill)
      {
            Dialogue.Instance.SetDialogue(dialogue);
            fighting = true;
            Player.Instance.canMove = false;

            
            
      }
   }

   /// <summary>
   /// Ends the encounter for good: deactivates the enemy, marks it killed and makes its sprite
   /// fully transparent.
   /// </summary>
   public void Win()
   {
      fighting=false;
      gameObject.SetActive(false);
      kill = true;
      CantSee();
   }

   public void Lose()
   {
        fighting = false;
        // The enemy is not killed, so touching it again starts a new duel.
        flag2 = false;
        // Losing a duel sets the player's hit points to zero. Values already at or below zero are
        // left as they are.
        if (Player.Instance.nowHp > 0) { Player.Instance.nowHp = 0; }
        
   }
   void CantSee()
   {
      if (kill)
      {
         GetComponent<SpriteRenderer>().color=new Color(0,0,0,0);
      }
   }
}
