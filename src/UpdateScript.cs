/*
 * Drives the scene every frame. Awake builds the button-indexed list of normal modes and the
 * toggle modes. Update forwards to the current mode, then runs every registered item and keeps
 * only those whose Work returns true. ChangeMode switches the mode and button sprites, using
 * negative indices for toggles. The component also owns hiddenObjects, the array HideMode fills
 * and ShowHiddenMode reads.
 */
using System.Collections.Generic;
using EvklidFunctions;
using UnityEngine;
using UnityEngine.UI;

public class UpdateScript : MonoBehaviour
{
    /// <summary>
    /// Reset to an empty array in Awake; slots can hold null after an object is unhidden.
    /// </summary>
    [SerializeField] public GameObject[] hiddenObjects;
    
    private int num_buttons;
    
    [SerializeField] public List<Image> buttons;
    [SerializeField] public List<Sprite> but_sprite;
    [SerializeField] public List<Sprite> but_sprite_act;
    
    [SerializeField] public List<Image> parallel_buttons;
    [SerializeField] public List<Sprite> parallel_but_sprite;
    [SerializeField] public List<Sprite> parallel_but_sprite_act;
    
    public List<BaseParallelMode> parallel_but_modes;
    public BaseNormalMode mode;

    private List<UpdateScriptSupport> items;
    private List<BaseNormalMode> but_modes;

    private void Awake()
    {
        
        // Index i matches buttons[i] and its sprite lists. Some mode types appear more than once
        // as separate instances, so each button owns its own mode object.
        but_modes = new List<BaseNormalMode>()
        {
            new MoveMode(),
            new StandardPointMode(),
            new DeleteMode(),
            new StandardSectionMode(),
            new StandardRayMode(),
            new StandardLineMode(),
            new StandardCircleMode(),
            new CircleFrom3PointsMode(),
            new MiddleMode(),
            new StandardArcMode(),
            new PerpendicularMode(),
            new MiddlePerpendicularMode(),
            new IntersectMode(),
            new LimitLinesMode(),
            new LineSymmetryMode(),
            new MoveMode(),
            new StandardPointMode(),
            new DeleteMode(),
            new MoveMode(),
            new StandardPointMode(),
            new DeleteMode(),
            new BisectorMode(),
            new HideMode()
        };

        parallel_but_modes = new List<BaseParallelMode>()
        {
            new ShowHiddenMode()
        };
        
        // The starting mode is its own MoveMode instance, not but_modes[0], and no button is
        // marked active until ChangeMode runs.
        mode = new MoveMode();
        
        items = new List<UpdateScriptSupport>();
        // Only the first buttons.Count modes can be reached through ChangeMode.
        num_buttons = buttons.Count;

        hiddenObjects = new GameObject[0];
    }
    
    void Update()
    {
        // GetKey fires while Escape is held; the return skips the rest of this frame.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
            return;
        }
        
        mode.Update();
        
        // A fresh list is built so items can be dropped without changing the list being iterated.
        List<UpdateScriptSupport> new_items = new List<UpdateScriptSupport>();

        foreach (UpdateScriptSupport item in items)
        {
            if (item.Work())
            {
                new_items.Add(item);
            }
        }

        items = new_items;
    }

    public void ChangeMode(int ind_but)
    {
        if (ind_but < 0)
        {
            // A negative index -k maps to toggle slot k-1, so -1 gives 0 and -2 gives 1.
            ind_but = -ind_but - 1;
            if (parallel_but_modes[ind_but].ChangeActive())
            {
                parallel_buttons[ind_but].sprite = parallel_but_sprite_act[ind_but];
            }
            else
            {
                parallel_buttons[ind_but].sprite = parallel_but_sprite[ind_but];
            }

            return;
        }
        // A non-negative index marks that button active and calls Finish on the old mode before
        // switching. An index of num_buttons or more only resets every sprite and keeps the
        // current mode.
        for (int i = 0; i < num_buttons; i++)
        {
            if (i == ind_but)
            {
                buttons[i].sprite = but_sprite_act[i];
                mode.Finish();
                mode = but_modes[i];
            }
            else
            {
                buttons[i].sprite = but_sprite[i];
            }
        }
    }

    public void Add(UpdateScriptSupport item)
    {
        // Registered items are run every frame until their Work returns false.
        items.Add(item);
    }
}
