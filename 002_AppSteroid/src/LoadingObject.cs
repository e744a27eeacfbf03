/*
 * Picks one of five loading sprites at random each time the object is enabled, weighting the
 * choice by cumulative percentage thresholds.
 */
using UnityEngine;
using System;

public class LoadingObject : MonoBehaviour
{

    [SerializeField]
    private tk2dSpriteController mSprite;
    int mCreateRand;
    private int[] CREATE_PERCENT = new int[] { 70,80,85,88,100};

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        mCreateRand = UnityEngine.Random.Range(0,100);

        Debug.Log("mCreateRand = " + mCreateRand);

        // The roll is 0 to 99 and the last threshold is 100, so some index always matches; 0-70
        // gives 0 (71%), 71-80 gives 1, 81-85 gives 2, 86-88 gives 3 and 89-99 gives 4.
        for(var index = 0;index < CREATE_PERCENT.Length;index++)
        {
            if(mCreateRand <= CREATE_PERCENT[index])
            {
                Debug.Log("Create No = " + index);
        
                mSprite.TextureName = "loading_obj_" + index;

                return;
            }
        }
    }

}
