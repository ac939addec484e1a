/*
 * Lazily created singleton that loads food data and hands out pooled food objects. Init reads the
 * "models" wave table and the "foots" food list on its first call only. From the food list it
 * builds dictionaries keyed by id for the data and for the prefab loaded from "Foods/food_<id>".
 * GetFood takes an instance from the pool under the key "Food_<id>", parents it, and initialises
 * it. CollecteFood and CollecteFoods return instances to the same keys. The serializable classes
 * at the end are the JSON shapes for both tables.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FoodProductManager : MonoBehaviour
{

    public FoodModel buffModel;
    private const int buffModelIndex = 9;
    private static FoodProductManager _inst;
    public static FoodProductManager inst
    {
        get
        {
            // When no instance is set, the accessor creates a new GameObject carrying this
            // component.
            if (_inst == null)
            {
                var obj = new GameObject("FoodProductManager");
                _inst = obj.AddComponent<FoodProductManager>();
            }
            return _inst;
        }
    }

    public Zone zone;
    public FoodModelList modelList;

    /// <summary >
    /// 静态食物模型表路径
    /// </summary>
    public const string modelsPath = "models";
    /// <summary >
    /// 动态食物模型表
    /// </summary>
    public const string footsPath = "foots";
    public List<FoodModel> models = new List<FoodModel>();

    public Dictionary<int, FoodData> foods = new Dictionary<int, FoodData>();
    public Dictionary<int,GameObject> food_gos = new Dictionary<int,GameObject>();
    public Transform parent;

    bool isInit;

    CKGame game;

    public void Init(Transform _parent,Zone _zone,CKGame _game=null)
    {
        parent = _parent;
        game = _game;
        zone = _zone;

        // parent, game and zone are replaced on every call, but the assets are loaded only once.
        if (isInit)
            return;
        isInit = true;

        var textasset = SingerObject<AssetsManager>.inst.Load<TextAsset>(modelsPath);
        if (textasset != null)
        {
            modelList = JsonUtility.FromJson<FoodModelList>(textasset.text);
            // If parsing yields null, an empty list is substituted so models is set.
            if (modelList == null)
            {
                modelList = new FoodModelList();
                modelList.models = new List<FoodModel>();
            }
            models = modelList.models;
            // Only when a game is passed and there are more than 9 models, the entry at index 9
            // becomes buffModel and is removed. For example, 12 models leave 11 here. models is
            // the same list as modelList.models, so both lose the entry.
            if (_game != null)
            {
                if (models.Count > buffModelIndex)
                {
                    buffModel = models[buffModelIndex];
                    models.RemoveAt(buffModelIndex);
                }
            }
            
        }

        textasset = SingerObject<AssetsManager>.inst.Load<TextAsset>(footsPath);
        if (textasset != null)
        {
            var data = JsonUtility.FromJson<FoodDataList>(textasset.text);
            // A repeated id overwrites the earlier entry in both dictionaries.
            data.foods.DoSomething((f, ind) =>
            {
                foods[f.id] = f;
                food_gos[f.id] = SingerObject<AssetsManager>.inst.Load<GameObject>("Foods/food_" + f.id);
            });
        }
    }

    /// <summary>
    /// An id with no data returns null. Otherwise the stored prefab is drawn from the pool under
    /// "Food_&lt;id&gt;". The new instance gets this manager's game and then Init, so a reused
    /// piece is reset every time.
    /// </summary>
    public FoodBase GetFood(int id){
        var fd = foods.GetByKey<int,FoodData>(id);
        if(fd == null){
            return null;
        }

        GameObject obj = SingerMonoObject<GameObjectPoolManager>.inst.GetGameObjectFromPool(food_gos[id],"Food_"+id);
        if (obj == null)
        {
            Debug.LogError("策划请检测，foodId=" + id + ",没有预制体");
            return null;
        }
        UtilsGameObject.SetActive(obj, true);
        obj.transform.parent = parent;
        obj.transform.localScale = Vector3.one;

        var food = obj.GetComponent<FoodBase>();
        food.game = game;
        food.Init();

        return food;
    }

    public void CollecteFood(FoodBase food)
    {
        if (food != null)
        {
            SingerMonoObject<GameObjectPoolManager>.inst.ReturnGameObjectPool(food.gameObject,"Food_"+food.id);
        }
    }

    /// <summary>
    /// Visits every key from "Food_0" to the largest id, gaps included. For example, ids {1,4,7}
    /// return keys Food_0 through Food_7.
    /// </summary>
    public void CollecteFoods()
    {
        var max = GetFoodMaxId();
        for (int i = 0; i <= max; i++)
        {
            SingerMonoObject<GameObjectPoolManager>.inst.ReturnAllObjes("Food_" + i);
        }
    }

    public int GetFoodMaxId()
    {
        // Starts at 0, so an empty table gives 0.
        var id = 0;
        foods.DicDoSomething((f, ind) =>
        {
            if (f > id)
                id = f;
        });
        return id;
    }
    
}

[Serializable]
public class FoodDataList
{
    public List<FoodData> foods;
}

[Serializable]
public class FoodData
{
    public int id;
}

[Serializable]
public class FoodModelList
{
    public List<FoodModel> models;
}


[Serializable]
public class FoodModel
{
    public List<GunBase> guns;
    /// <summary>
    /// The duration that ModelManager passes to its countdown before moving on to the next model.
    /// </summary>
    public int lastTime = 15;
}

[Serializable]
public class GunBase
{
    public int shootRate;
    public int foodId;
    public int times;
    public float delay;
    public float cd;
    public int x;
    public int y;
    public float rotation;
    public int force;
    public float delayMove;
    public int moveX;
    public float moveXSpeed;
}
