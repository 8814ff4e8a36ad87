/*
 * Checks the collision rules between circle, rectangle, line and polygon shapes, the game screen's
 * search for entities touching a probe shape, and the minutes-seconds-hundredths time format. The
 * collision test calls CollideAgainst in both directions on hand-placed shapes. The search test
 * first drives a running game into play.
 */
using System.Collections.Generic;
using HyperDodgeSpaceStuff.GameObjects.Basics;
using HyperDodgeSpaceStuff.GameObjects.CollisionShapes;
using HyperDodgeSpaceStuff.NonGameObjects;
using Microsoft.Xna.Framework;
using Xunit;

public class RuleTests
{
    [Fact]
    public void ShapesCollideThroughTheirDispatchAndPolygonsTouchNothing()
    {
        CollisionShapeCircle circle = new CollisionShapeCircle();
        circle.Radius = 10;
        CollisionShapeRectangle rectangle = new CollisionShapeRectangle();
        // Centred at x 15 with scales of 6, the rectangle is meant to span x 9 to 21. That
        // overlaps the circle's edge at x 10 but misses the upright line at x -2, which the last
        // assert relies on.
        rectangle.X = 15;
        rectangle.ScaleX = rectangle.ScaleY = 6;
        CollisionShapeLine across = new CollisionShapeLine();
        // The horizontal line at y 5 crosses both the circle and the rectangle, and meets the
        // upright line at (-2, 5).
        across.SetFromAbsoluteEndpoints(new Vector3(-30, 5, 0), new Vector3(30, 5, 0));
        CollisionShapeLine upright = new CollisionShapeLine();
        upright.SetFromAbsoluteEndpoints(new Vector3(-2, -30, 0), new Vector3(-2, 30, 0));
        CollisionShapeCircle far = new CollisionShapeCircle();
        far.X = far.Y = 100;
        far.Radius = 5;
        CollisionShapePolygon polygon = new CollisionShapePolygon();

        ICollisionShape[][] touching = {
            new ICollisionShape[] { circle, rectangle }, new ICollisionShape[] { circle, across },
            new ICollisionShape[] { rectangle, across }, new ICollisionShape[] { across, upright },
            new ICollisionShape[] { circle, upright } };
        // Each pair is asked both ways, so each shape's own CollideAgainst handles the other's
        // type.
        foreach (ICollisionShape[] pair in touching)
        {
            Assert.True(pair[0].CollideAgainst(pair[1]));
            Assert.True(pair[1].CollideAgainst(pair[0]));
        }
        // The default polygon is expected to touch nothing, not even itself when the loop reaches
        // it, while the far circle at (100, 100) with radius 5 is out of every shape's reach.
        foreach (ICollisionShape shape in new ICollisionShape[] { circle, rectangle, across, polygon })
        {
            Assert.False(shape.CollideAgainst(far));
            Assert.False(far.CollideAgainst(shape));
            Assert.False(shape.CollideAgainst(polygon));
            Assert.False(polygon.CollideAgainst(shape));
        }
        Assert.False(rectangle.CollideAgainst(upright));
    }

    [Fact]
    public void CollisionWithFindsActiveEntitiesOnlyAndIsNullWhenNoneTouches()
    {
        using (GameRun game = new GameRun())
        {
            // Play at those coordinates starts a game, and half a second later the player ship is
            // the one entity under a probe of radius 5 at the origin.
            game.ToMenu().Play(235, 275).Do("wait 0.5");
            CollisionShapeCircle probe = new CollisionShapeCircle();
            probe.Radius = 5;
            List<Entity> found = Info.objScrGame.CollisionWith(probe);
            Assert.Single(found);
            Assert.Same(Info.objScrGame._PlayerShip, found[0]);

            new RockPool();
            game.Do("wait 0.1");
            probe.X = 0;
            probe.Y = 1000;
            // With nothing at y 1000, the search returns null rather than an empty list.
            Assert.Null(Info.objScrGame.CollisionWith(probe));
        }
    }

    [Fact]
    public void TimeReadsMinutesSecondsAndHundredths()
    {
        // 75.256 seconds gives 1 minute, 15 seconds and 25 hundredths, so the hundredths are cut
        // off, not rounded to 26.
        Assert.Equal("01:15.25", HelperClass.ConvertTimeToString(75.256));
        Assert.Equal("00:00.50", HelperClass.ConvertTimeToString(0.5));
    }
}
