using UnityEngine;

// The animator controller's part, only where the player's scripts wait on it: the ground-attack
// state runs AttackBehaviour, and the clips send GroundAttack2, AirAttack2, AirAttack1End and SyouryuEnd.
public class PlayerClips
{
    readonly AttackBehaviour attack = new AttackBehaviour();
    string state;
    float time;

    public void Tick(PlayerCtrl pc)
    {
        if (pc == null) return;
        var anim = pc.GetComponent<Animator>();
        string now = anim.GetBool("Gattack") ? "Gattack" : anim.GetBool("Aattack") ? "Aattack" : anim.GetBool("Aattack2") ? "Aattack2" : null;
        if (now != state)
        {
            state = now;
            time = 0;
        }
        if (state == null) return;
        float before = time / 0.3f;
        time += Time.deltaTime;
        float after = time / 0.3f;
        bool Passed(float t) => before < t && after >= t;

        anim.state = new AnimatorStateInfo(state, after);
        if (state == "Gattack")
        {
            if (Passed(0.3f)) pc.SendMessage("GroundAttack2");
            attack.OnStateUpdate(anim, anim.state, 0);
        }
        else if (state == "Aattack")
        {
            if (Passed(0.5f)) pc.SendMessage("AirAttack2");
            if (Passed(1f)) pc.SendMessage("AirAttack1End");
        }
        else if (Passed(1f)) pc.SendMessage("SyouryuEnd");
    }
}
