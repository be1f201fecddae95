/*
 * Builds small puzzle boards inside the loaded level and drives them with simulated pointer
 * strokes, taps and timed waits. It then checks renderer flags, LineRenderer points, hint steps
 * and Level.doorOpened. Three builder methods each return the pieces their tests assert on: a row
 * of DrawShape segments with two checkpoints, a DrawLineCross dot grid opened by tapping its
 * board, and a Kreda chalk with three items. The last test wires a PenMove over a canvas inline.
 * Every test builds its board from scratch and ends by checking NoExceptions.
 */
using System.Collections.Generic;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;
using static PuzzleParts;

// Drawing and tracing, in the loaded level of the main scene (pieces at z = 8).
public class DrawingTests : MainSceneTest
{
    // A row of 11 segments; checkpoint 1 sits after line_2, checkpoint 2 after line_4.
    List<GameObject> ShapeBoard(out CheckPoint cp1)
    {
        // Only segments go in this list, never checkpoints, so lines[i] is always line_(i+1):
        // lines[0] is line_1 and lines[3] is line_4.
        List<GameObject> lines = new List<GameObject>();
        // C# forbids using an out parameter inside a lambda, so the first checkpoint is kept in a
        // local and copied out after Build returns.
        CheckPoint first = null;
        Build(() =>
        {
            Hints(2);
            GameObject front = Make("Front", Level.instance.transform);
            GameObject table = Make("Table", front.transform);
            DrawShape shape = Make<DrawShape>("Shape", Level.instance.transform);
            shape.drawingTable = table;
            shape.drawShapeAnim = front.AddComponent<Animator>();
            shape.levelScript = Level.instance;
            CheckPoint[] cps = new CheckPoint[2];
            int line = 1;
            // Thirteen slots run from x = -2.4 to 2.4 in steps of 0.4. k = 2 (x = -1.6) and k = 5
            // (x = -0.4) become checkpoints, and the other eleven become line_1 to line_11. So
            // line_2 sits at -2.0, line_3 at -1.2, line_4 at -0.8 and line_5 at 0.0.
            for (int k = 0; k < 13; k++)
            {
                // k / 5 maps k = 2 to index 0 and k = 5 to index 1. Checkpoints hang under front
                // rather than table, so they stay out of the collider array. The continue skips
                // the counter, so segment names stay consecutive.
                if (k == 2 || k == 5) { cps[k / 5] = Piece("CheckPoint" + k, -2.4f + 0.4f * k, 0f, front.transform, 0.3f).AddComponent<CheckPoint>(); continue; }
                GameObject l = Piece("line_" + line++, -2.4f + 0.4f * k, 0f, table.transform, 0.3f);
                // The renderer starts disabled; the tests read enabled as "this segment has been
                // drawn".
                l.AddComponent<SpriteRenderer>().enabled = false;
                lines.Add(l);
            }
            // The collider array keeps segment order, line_1 first.
            shape.colliders = lines.ConvertAll(l => l.GetComponent<BoxCollider>()).ToArray();
            foreach (CheckPoint cp in cps) cp.drawShape = shape;
            // Checkpoint 1 names line_2, the segment just before it, and lists checkpoint 2 in
            // disabledCheckPoint2. Checkpoint 2 names line_4, the segment before it, and lists
            // line_5, the segment after it, in disabled1.
            cps[0].line2 = "line_2";
            cps[0].disabledCheckPoint2.Add(cps[1]);
            cps[1].line1 = "line_4";
            cps[1].disabled1.Add("line_5");
            first = cps[0];
        });
        cp1 = first;
        return lines;
    }

    [Fact]
    public void DrawShapeStrokeOverAllSegmentsFinishesTheLevel()
    {
        CheckPoint cp1;
        List<GameObject> lines = ShapeBoard(out cp1);
        // A true first argument ends the stroke. This one runs from the first segment centre to
        // the last and crosses both checkpoints.
        Stroke(true, new Vector3(-2.4f, 0f, 8f), new Vector3(2.4f, 0f, 8f));
        // All eleven segment renderers must be on.
        Assert.True(lines.TrueForAll(l => l.GetComponent<SpriteRenderer>().enabled));
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void ASegmentThatACheckPointDisablesClearsTheStrokeOnEveryAttempt()
    {
        CheckPoint cp1;
        List<GameObject> lines = ShapeBoard(out cp1);
        // Adds line_3, the segment right after checkpoint 1, to that checkpoint's disabled2 list.
        // This happens after the board is built.
        cp1.disabled2.Add("line_3");
        // The stroke goes on back over the checkpoint with no new segment
        Stroke(false, new Vector3(-2.4f, 0f, 8f), new Vector3(-1.3f, 0f, 8f));
        // Moving back to -1.6 puts the pointer on checkpoint 1 again; the two asserts expect
        // line_1 and line_2 to be cleared.
        Host.Pointer(Screen(new Vector3(-1.6f, 0f, 8f)));
        Frames(1);
        Assert.False(lines[0].GetComponent<SpriteRenderer>().enabled);
        Assert.False(lines[1].GetComponent<SpriteRenderer>().enabled);
        Host.PointerUp();
        Frames(1);
        Assert.False(Level.doorOpened);

        // The second attempt reaches line_3's centre at -1.2, and line_1 must still be off
        // afterwards.
        Stroke(false, new Vector3(-2.4f, 0f, 8f), new Vector3(-1.2f, 0f, 8f));
        Assert.False(lines[0].GetComponent<SpriteRenderer>().enabled);
        Host.PointerUp();
        Frames(1);
        // The second checkpoint, switched off during that attempt, takes the next one
        Stroke(false, new Vector3(-0.8f, 0f, 8f), new Vector3(0f, 0f, 8f));
        Assert.False(lines[3].GetComponent<SpriteRenderer>().enabled);
        NoExceptions();
    }

    /// <summary>
    /// The wrong object is switched on by onMistake through the persistent listener added below.
    /// </summary>
    DrawLineCross CrossBoard(GameObject wrong)
    {
        DrawLineCross cross = null;
        Build(() =>
        {
            Hints(2);
            GameObject board = Piece("Board", 0f, 0f, Level.instance.transform, 5f);
            // The board sits at z = 11, behind the table at z = 8 where the dots and strokes are.
            board.transform.position = new Vector3(0f, 0f, 11f);
            GameObject front = Make("Front", board.transform);
            front.AddComponent<Animator>();
            GameObject table = Make("Table", front.transform);
            table.transform.position = new Vector3(0f, 0f, 8f);
            cross = front.AddComponent<DrawLineCross>();
            cross.DrawingTable = table;
            cross.background = Piece("Background", 0f, 0f, Level.instance.transform, 0.1f).GetComponent<BoxCollider>();
            // The background collider is moved to (4, 4, 20), away from the dot grid.
            cross.background.transform.position = new Vector3(4f, 4f, 20f);
            cross.lineR = Make("Line", front.transform).AddComponent<LineRenderer>();
            cross.levelScript = Level.instance;
            cross.innerDot = MainScene.Blank("inner"); cross.outerDot = MainScene.Blank("outer");
            cross.redDot = MainScene.Blank("red"); cross.normalDot = MainScene.Blank("normal");
            // Each dot gets a 0.5-unit box collider so a stroke point can land on it.
            cross.dotPrefab = Host.Prefab(() =>
            {
                GameObject dot = new GameObject("dot");
                dot.AddComponent<BoxCollider>().size = Vector3.one * 0.5f;
                dot.AddComponent<SpriteRenderer>();
                return dot;
            });
            // This adds a serialized listener that calls wrong.SetActive(true) whenever onMistake
            // is invoked.
            UnityEventTools.AddBoolPersistentListener(cross.onMistake, wrong.SetActive, true);
            // Tapping the board calls ShowDrawingTable, passed in the last slot of Events.
            Events(board, null, null, null, cross.ShowDrawingTable);
        });
        Tap("Board");
        // Tap and wait 1.1 seconds before the table is used.
        Wait(1.1f);
        return cross;
    }

    /// <summary>
    /// Turns a name of the form "dot_XY" into a grid point. Character 4 is the X digit and
    /// character 5 the Y digit, each shifted by -2, so the grid spans -2..2. For example, "dot_14"
    /// gives (1-2, 4-2, 8) = (-1, 2, 8).
    /// </summary>
    static Vector3 Dot(string name) { return new Vector3(name[4] - '0' - 2f, name[5] - '0' - 2f, 8f); }

    [Fact]
    public void DrawLineCrossClosedTraceDrawsTheLineAndFinishesTheLevel()
    {
        DrawLineCross cross = CrossBoard(Make("Wrong"));
        // There are thirteen names, and the last equals the first, so the trace closes on dot_01
        // after twelve moves.
        string[] path = { "dot_01", "dot_12", "dot_03", "dot_14", "dot_23", "dot_34", "dot_43", "dot_32", "dot_41", "dot_30", "dot_21", "dot_10", "dot_01" };
        Stroke(true, System.Array.ConvertAll(path, Dot));
        // Every visited dot adds one point to the line, so the count is 13.
        Assert.Equal(13, cross.lineR.positionCount);
        // Index 3 is the fourth name, dot_14, which maps to (-1, 2, 8).
        Assert.Equal(Dot("dot_14"), cross.lineR.GetPosition(3));
        Wait(2.6f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void AnOpenDrawLineCrossTraceIsAMistakeAndMarksNoHintStep()
    {
        GameObject wrong = Make("Wrong");
        // The flag starts off, so a true activeSelf later can only come from onMistake.
        wrong.SetActive(false);
        DrawLineCross cross = CrossBoard(wrong);
        // Two dots with no return to dot_01 form an open trace.
        Stroke(true, Dot("dot_01"), Dot("dot_12"));
        Assert.True(wrong.activeSelf);
        // A single-point stroke on dot_00, at (-2, -2), follows the mistake.
        Stroke(true, Dot("dot_00"));
        // The hint's first step must stay unmarked.
        Assert.False(HintWithAssets.instance.stepsDone[0]);
        Wait(1f);
        // One second later the line renderer is off.
        Assert.False(cross.lineR.enabled);
        Assert.False(Level.doorOpened);
        NoExceptions();
    }

    // The chalk at the bottom; items A and B carry a mask (to be crossed out), item C does not.
    Kreda Chalk(GameObject reset)
    {
        Kreda chalk = null;
        Build(() =>
        {
            Transform level = Level.instance.transform;
            // The chalk sits at (0, -3), below the items.
            GameObject go = Piece("Kreda", 0f, -3f, level, 1f);
            BoxCollider bc = go.GetComponent<BoxCollider>();
            bc.isTrigger = true;
            bc.center = new Vector3(-0.1f, 0f, -0.3f);
            // The trigger box is offset 0.1 left and 0.3 toward the camera, and measures 3.78 by
            // 1.65 by 0.7. The trigger event gets otherName "Item", the name every board item
            // carries.
            bc.size = new Vector3(3.78f, 1.65f, 0.7f);
            go.AddComponent<Animator>();
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<OnTriggerEnterEvent>().otherName = "Item";
            chalk = go.AddComponent<Kreda>();
            chalk.oldPlace = Make("OldPlace", level).transform;
            // oldPlace is set to the chalk's starting position.
            chalk.oldPlace.position = go.transform.position;
            chalk.tabla = Piece("Tabla", 3f, 3f, level, 0.1f).GetComponent<BoxCollider>();
            chalk.background = Piece("Background", -3f, 3f, level, 0.1f).GetComponent<BoxCollider>();
            chalk.lvl = Level.instance;
            chalk.anim = go.GetComponent<Animator>();
            // Press, drag and release on the chalk are forwarded to the Kreda component.
            Events(go, chalk.OnPress, chalk.OnDrag, chalk.Release);
            // Each onCross plays the COBRA sound id, which the first Kreda test counts with
            // Played.
            UnityEventTools.AddIntPersistentListener(chalk.onCross, SoundsController.soundsController.PlaySoundID, (int)SoundsController.SOUND_IDS.COBRA);
            // onReset switches on the object passed in, which the reset test checks.
            UnityEventTools.AddBoolPersistentListener(chalk.onReset, reset.SetActive, true);
            // A sits at (-1.5, 1), B at (1.5, 1) and C at (0, 2.5).
            Vector2[] at = { new Vector2(-1.5f, 1f), new Vector2(1.5f, 1f), new Vector2(0f, 2.5f) };
            chalk.colliders = new BoxCollider[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject item = Piece("Item", at[i].x, at[i].y, level, 1f);
                item.AddComponent<Animator>();
                // Only i = 0 and 1, items A and B, get a hidden SpriteRenderer and a child
                // SpriteMask; C gets neither.
                if (i < 2) { item.AddComponent<SpriteRenderer>().enabled = false; Make<SpriteMask>("Mask", item.transform); }
                chalk.colliders[i] = item.GetComponent<BoxCollider>();
            }
        });
        return chalk;
    }

    // Drags the chalk so that its tip, up and left of the finger, lands on the item.
    static void CrossOut(BoxCollider item)
    {
        // The drag starts at the chalk (0, -3) and takes 20 steps. The finger ends at the item
        // plus (0.79, -0.71); for A at (-1.5, 1) that is (-0.71, 0.29).
        Host.Drag(Screen(new Vector3(0f, -3f, 8f)), Screen(item.transform.position + new Vector3(0.79f, -0.71f, 0f)), 20);
    }

    [Fact]
    public void KredaCrossingOutBothMaskedItemsFinishesTheLevel()
    {
        Kreda chalk = Chalk(Make("Reset"));
        CrossOut(chalk.colliders[0]);
        CrossOut(chalk.colliders[1]);
        // Crossing B turns off its collider and turns on its renderer.
        Assert.False(chalk.colliders[1].enabled);
        Assert.True(chalk.colliders[1].GetComponent<SpriteRenderer>().enabled);
        // One COBRA play for each of the two crossed items.
        Assert.Equal(2, Played(SoundsController.SOUND_IDS.COBRA));
        Wait(2.4f);
        Assert.True(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void KredaOnAnItemWithNoMaskResetsTheBoard()
    {
        GameObject reset = Make("Reset");
        // Starts inactive so the later activeSelf proves onReset fired.
        reset.SetActive(false);
        Kreda chalk = Chalk(reset);
        CrossOut(chalk.colliders[0]);
        // A is crossed first, then C, the item without a mask.
        CrossOut(chalk.colliders[2]);
        Assert.True(reset.activeSelf);
        Wait(1.3f);
        // After 1.3 seconds A's collider is back on, so the earlier cross is undone.
        Assert.True(chalk.colliders[0].enabled);
        Assert.False(Level.doorOpened);
        NoExceptions();
    }

    [Fact]
    public void PenMoveHeldOverTheCanvasShadesItAndFiresItsEvent()
    {
        GameObject canvas = null, done = Make("Done");
        done.SetActive(false);
        Build(() =>
        {
            // The canvas is at (0, 1) with no parent. The pen is at (0, -3), where the stroke
            // below begins.
            canvas = Piece("WhiteBackground", 0f, 1f, null, 2f);
            canvas.AddComponent<SpriteRenderer>();
            GameObject p = Piece("Pen", 0f, -3f, null, 0.5f);
            p.GetComponent<BoxCollider>().isTrigger = true;
            PenMove pen = p.AddComponent<PenMove>();
            // Completion is requested at 10 percent alpha, and onAlphaPercent then switches on
            // done.
            pen.endOnAlphaPercent = 10;
            UnityEventTools.AddBoolPersistentListener(pen.onAlphaPercent, done.SetActive, true);
            Line mover = p.AddComponent<Line>();
            // The Line component receives the pen's press, move and release.
            Events(p, mover.OnPress, mover.OnMove, mover.OnRelese);
        });
        // The pointer is held over the canvas centre after the stroke.
        Stroke(false, new Vector3(0f, -3f, 8f), new Vector3(0f, 1f, 8f));
        Frames(30);
        // After 30 frames over the canvas the event has not fired yet.
        Assert.False(done.activeSelf);
        Frames(30);
        Host.PointerUp();
        Frames(1);
        // After 30 more frames and the release, the canvas shows some alpha and done is on.
        Assert.True(canvas.GetComponent<SpriteRenderer>().color.a > 0.1f);
        Assert.True(done.activeSelf);
        NoExceptions();
    }
}
