/*
 * These tests check two helpers: GetOrAddComponent returns the component it added before instead
 * of adding another, and SetColorWithChildren recolors a parent's sprite together with its child
 * sprites.
 */
using EduUtils.Events;
using UnityEngine;
using Xunit;

/// <summary>
/// The helpers that the scripts offer each other.
/// </summary>
public class HelperTests
{
    [Fact]
    public void GetOrAddComponentNeverAddsASecondComponent()
    {
        Play.Run("Interface");
        GameObject target = Kit.Obj("target");

        MouseEventSystem added = target.GetOrAddComponent<MouseEventSystem>();

        Assert.Same(added, target.GetOrAddComponent<MouseEventSystem>());
        Assert.Single(target.GetComponents<MouseEventSystem>());
    }

    [Fact]
    public void SetColorWithChildrenRecolorsInactiveChildrenToo()
    {
        Play.Run("Interface");
        SpriteRenderer parent = Kit.Sprite("parent");
        SpriteRenderer child = Kit.Sprite("child", parent.transform);
        // The child is switched off before the call, so the child's red color shows that inactive
        // children are recolored too.
        child.gameObject.SetActive(false);

        parent.SetColorWithChildren(Color.red);

        Assert.Equal(Color.red, parent.color);
        Assert.Equal(Color.red, child.color);
    }
}
