/*
 * These tests start the question tester and the wheel scene by name, drive them with key presses
 * and read back text, images and material values.
 */
using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

// The question tester, the wheel example and the material factory it uses.
public class ToolTests : HostTest
{
    [Fact]
    public void QuestionTesterShowsQuestionsWithTheRightAnswerAndArrowsChangeTheLesson()
    {
        Program.Start("questions");
        Assert.Equal("What is 1 x 7?", Text("TestQuestions/Question"));
        Assert.Equal("correct", Get<Image>("Answer (4)/Check").sprite.name);
        // Q shows a question with a picture, whose image is checked at 400 by 300.
        Run("key Q");
        Assert.Equal("How many apples are in the picture?", Text("TestQuestions/Question"));
        Assert.Equal("apples", Get<RawImage>("QuestionImage").texture.name);
        Assert.Equal(new Rect(0, 0, 400, 300), Get<RawImage>("QuestionImage").rectTransform.rect);
        // Left from lesson 1 wraps to lesson 14, and two presses of Right then pass 1 to reach
        // lesson 2.
        Run("key LeftArrow");
        Assert.StartsWith("What is 14 ", Text("TestQuestions/Question"));
        Assert.Equal("lesson:14 , question 1/30", Text("CorrectAnswer"));
        Run("key RightArrow", "key RightArrow");
        Assert.StartsWith("What is 2 ", Text("TestQuestions/Question"));
    }

    [Fact]
    public void ArrowKeysSpinTheWheelAndItsMotionReachesTheMaterialClamped()
    {
        Program.Start("wheel");
        Material material = Get<Renderer>("Sphere").material;
        // Holding Up for 0.1 s gives about 0.05 motion; 2 s hits the 0.25 cap, and 5 s of Down
        // reaches the -0.25 floor.
        Run("key UpArrow 0.1");
        Assert.Equal(0.05f, material.floats["_MotionAmount"], 2);
        Run("key UpArrow 2");
        Assert.Equal(0.25f, material.floats["_MotionAmount"]);
        Run("key DownArrow 5");
        Assert.Equal(-0.25f, material.floats["_MotionAmount"]);
        Assert.Equal(100f, Get<Rigidbody>("Sphere").angularVelocity.x);
    }

    [Fact]
    public void MaterialFactoryKeepsOneMaterialPerShaderAndDisposeEmptiesIt()
    {
        Program.Start("wheel");
        MaterialFactory factory = Get<Scenes.SceneMaterials>("Sphere").factory;
        // The factory hands back the same material the renderer uses, and it fails on an unknown
        // shader.
        Material material = factory.Get(Scenes.WheelShader);
        Assert.Same(Get<Renderer>("Sphere").material, material);
        Assert.Equal("PostFX - Motion Amount", material.name);
        Assert.Equal(HideFlags.DontSave, material.hideFlags);
        Assert.Throws<ArgumentException>(() => factory.Get("No/Such Shader"));
        Engine.Reset();
        // Engine.Reset destroys the material, so Unity's null check reads false; after the shader
        // is registered again, the factory builds a new one instead of returning the dead one.
        Assert.False(material);
        Engine.RegisterShader(Scenes.WheelShader);
        Assert.NotSame(material, factory.Get(Scenes.WheelShader));
    }
}
