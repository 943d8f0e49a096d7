/*
 * Checks bonus pickups during play. Copies of a spawned bonus, one per ability, are placed on the
 * piece, and each ability's effect on the piece colour, the slow-motion factor and the obstacle
 * scale is asserted, and then expected back to normal once the abilities run out. A second test
 * marks abilities active, collects what spawned bonuses carry and expects only the inactive
 * ability, and then no bonus at all once all three are active.
 */
using System.Collections.Generic;
using PublicVariables;
using UnityEngine;
using Xunit;

public class BonusTests : SceneTest
{
    [Fact]
    public void EachAbilityActsWhenPickedUpAndIsUndoneAfterItsDuration()
    {
        Engine.LoadScene(1);
        StepUntil(() => Object.FindObjectOfType<Bonus>() != null);
        Bonus spawned = Object.FindObjectOfType<Bonus>();
        Scenes.GameManager.Play();
        Scenes.Piece.transform.position = new Vector3(100, 100, 0);
        foreach (BonusAbility ability in new[] { BonusAbility.Immunity, BonusAbility.SlowMotion, BonusAbility.Minimizer })
        {
            // Each copy sits on the piece, so the piece picks it up in the next steps.
            Object.Instantiate(spawned, Scenes.Piece.transform.position, Quaternion.identity).bonusAbility = ability;
        }
        Object.Destroy(spawned.gameObject);
        Engine.Run(0.1f);

        Piece piece = Scenes.Piece.GetComponent<Piece>();
        Assert.True(BonusStates.OnImmunity && piece.IsImmu);
        Assert.Equal(piece.ImmunitySpriteColor, Scenes.Piece.GetComponent<SpriteRenderer>().color);
        Assert.True(BonusStates.OnSlowMotion && BonusStates.SlowMotion < 1);
        Assert.True(BonusStates.OnMinimizer && ObstaclesClass.ObstaclesScaleMultiplier < 1);
        Transform obstacle = NewObstacle().transform;
        Engine.Step();
        Assert.Equal(0.3f, obstacle.localScale.x, 3);
        float y = obstacle.position.y;
        Engine.Step();
        // With 0.02 s steps and a base fall of 2 units per second, one step moves the obstacle
        // 0.04 times the SlowMotion factor.
        Assert.Equal(2 * Time.deltaTime * BonusStates.SlowMotion, y - obstacle.position.y, 4);
        Assert.Null(Object.FindObjectOfType<Bonus>());

        Engine.Run(5);
        Assert.False(BonusStates.OnImmunity || piece.IsImmu || BonusStates.OnSlowMotion || BonusStates.OnMinimizer);
        Assert.Equal(new Color(1, 1, 1), Scenes.Piece.GetComponent<SpriteRenderer>().color);
        Assert.Equal(1, BonusStates.SlowMotion);
        Assert.Equal(1, ObstaclesClass.ObstaclesScaleMultiplier);
    }

    [Fact]
    public void SpawnedBonusesNeverCarryAnActiveAbility()
    {
        Play();
        BonusStates.OnImmunity = BonusStates.OnMinimizer = true;
        HashSet<BonusAbility> carried = new HashSet<BonusAbility>();
        for (int i = 0; i < 1500; i++)
        {
            Engine.Step();
            if (Object.FindObjectOfType<Bonus>() is Bonus bonus)
            {
                carried.Add(bonus.bonusAbility);
                // Destroying it makes the next find return a newly spawned bonus rather than this
                // one.
                Object.Destroy(bonus.gameObject);
            }
        }
        Assert.Equal(new[] { BonusAbility.SlowMotion }, carried);

        BonusStates.OnSlowMotion = true;
        Engine.Run(10);
        Assert.Null(Object.FindObjectOfType<Bonus>());
    }
}
