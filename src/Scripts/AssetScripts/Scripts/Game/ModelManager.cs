/*
 * Runs food models one after another. Awake creates the queue and a CutDown whose end starts the
 * next model. StartNewModel refills the queue when it is empty, takes the first model, starts the
 * countdown for its lastTime, and creates and starts one gun per GunBase. The buff model's guns
 * are started as well, then OnLaunchModel is raised. Revive stops the current guns and puts the
 * current model back at the front so it plays again from the start.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtectedGirl;

public class ModelManager :GameElement
{


    public GameObject gunPool;
    FoodModel curModel;
    CutDown cd;
    public System.Action OnLaunchModel;
    /// <summary>
    /// 模板列表
    /// </summary>
    List<FoodModel> models;
    FoodModel buffModel;
    void Awake()
    {
        models = new List<FoodModel>();
        curGuns = new List<Gun>();
        cd = base.gameObject.AddComponent<CutDown>();
        cd.game = game;
        cd.OnTimeEnd = (CutDown _cd) =>
        {
            StartNewModel();
        };
    }
    
    public void StartNewModel(bool forceClean = false)
    {
        // Clearing the queue makes ResetModel rebuild it from FoodProductManager.
        if (forceClean)
        {
            models.Clear();
        }
        ResetModel();
        
        // The queue can only be empty here if FoodProductManager holds no models.
        if (models.Count == 0)
        {
            Debug.LogError("没有模板数据");
            return;
        }
        curModel = models[0];
        models.RemoveAt(0);
        cd.StartCutDown(curModel.lastTime);

        curGuns.Clear();
        GunBase gunBase;
        Gun gun;
        int count = curModel.guns.Count;
        if (curModel != null)
        {
            for (int i = 0; i < count; i++)
            {
                gunBase = curModel.guns[i];
                gun = Gun.GetNewGun(gunBase.foodId, gunPool, game);
                gun.Load(gunBase);
                gun.StartShoot();
                curGuns.Add(gun);
            }
        }

        BuffModelShootLogic();

        if(OnLaunchModel != null){
            OnLaunchModel();
        }
    }



    /// <summary>
    /// The buff guns are added to every model on top of its own guns, and are tracked in curGuns so
    /// they stop with the rest.
    /// </summary>
    private void BuffModelShootLogic()
    {
        
        
        if (buffModel != null)
        {
            GunBase gunBase;
            Gun gun;
            int count = buffModel.guns.Count;
            for (int i = 0; i < count; i++)
            {
                gunBase = buffModel.guns[i];
                gun = Gun.GetNewGun(gunBase.foodId, gunPool, game);
                gun.Load(gunBase);
                gun.StartShoot();
                curGuns.Add(gun);
            }
        }
    }

    public void Revive()
    {
        CollectedAllGuns();
        if (curModel != null)
        {
            // Requeuing the current model first makes the following StartNewModel replay it with a
            // fresh countdown.
            models.Insert(0, curModel);
            curModel = null;
        }
        StartNewModel();
    }

    public void CollectedAllGuns()
    {
        // Does nothing when no model is current.
        if (curModel != null)
        {
            curGuns.DoSomething((gun, ind) =>
            {
                if (gun != null)
                {
                    gun.StopShoot();
                }
            });
        }
    }

    List<Gun> curGuns;

    static System.Action<Gun,int> re;

    void ResetModel()
    {
        // Only an empty queue is refilled. The buff model is taken from the manager the first
        // time.
        if (models.Count == 0)
        {
            if (buffModel == null)
            {
                buffModel = FoodProductManager.inst.buffModel;
            }

            // Copies the manager's list, so the removals and shuffling below leave the manager's
            // models untouched.
            models.AddRange(FoodProductManager.inst.models);
            if (models.Count > 0)
            {
                // The first model is held out of the shuffle and reinserted at the front. For
                // example, [A,B,C,D] becomes A followed by B, C and D in random order, so every
                // cycle opens with A.
                models.RemoveAt(0);
                FoodModel fm;
                int ran;
                int len = models.Count;
                models.DoSomething((m, ind) =>
                {
                    fm = models[ind];
                    // Each slot swaps with a random index anywhere in the list.
                    ran = Random.Range(0, len);
                    models[ind] = models[ran];
                    models[ran] = fm;
                });
                models.Insert(0, FoodProductManager.inst.models[0]);
            }
        }
    }
}
