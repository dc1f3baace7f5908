/*
 * Persistent singleton that sends player records and orders as JSON through HttpHelper to a player
 * server. The base URL comes from the PLAYER_SERVER_URL environment variable, with a fixed
 * fallback when it is unset. Responses are only logged, tagged "LoadPlayer".
 */
using System;
using UnityEngine;
using LitJson;
using BrataRen.Framework.Services.StoreSystem;

public class PlayerServer : MonoBehaviour
{
    private static PlayerServer _instance;
    private Action m_func;
    private string m_uuid = string.Empty;
    /// <summary>
    /// Request paths are appended directly, so a URL taken from the environment must end with a
    /// slash.
    /// </summary>
    private string m_url = Environment.GetEnvironmentVariable("PLAYER_SERVER_URL") ?? "http://172.16.11.80:8080/";

    class _playerData
    {
        public string uuid = string.Empty;
    }

    /// <summary>
    /// LitJson writes the public fields, including the inherited uuid, as JSON keys.
    /// </summary>
    class _oederData: _playerData
    {
        public string type = "0";
        public string product_id = string.Empty;
        public string app_id = string.Empty;
        /// <summary>
        /// A currency prefix; CreateOrder appends the product's default price to it.
        /// </summary>
        public string price = "CN¥";
    }

    public PlayerServer()
    {
    }

    public static PlayerServer Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject object_util = new GameObject();
                // AddComponent runs Awake at once, which stores the instance, so the getter
                // returns the new component.
                PlayerServer newInstance = (PlayerServer) object_util.AddComponent(typeof(PlayerServer));
            }

            return PlayerServer._instance;
        }
    }

    void Awake()
    {
        // A second copy destroys its own GameObject so only the first instance survives scene
        // loads.
        if (_instance != null)
        {
            DestroyObject(this.gameObject);
            return;
        }
        _instance = this;
        gameObject.name = "PlayerServer";
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Stores the callback and invokes it immediately; nothing else here reads m_func.
    /// </summary>
    public void InitUser(Action func)
    {
        m_func = func;

        if (m_func != null)
        {
            m_func();
        }
    }

    public void CreateOrLoadPlayer()
    {
        string _path = "v1/player/";
        string _backOBJstr = "LoadPlayer";
        System.Action<bool, string, string> _call =
            (bool b, string str, string sback) =>
            {
                Debug.Log(sback + ":b=" + b + ";str=" + str);
            };
        _playerData _data = new _playerData();
        // m_uuid starts empty and is sent as-is.
        _data.uuid = m_uuid;
        string json = JsonMapper.ToJson(_data);

        HttpHelper.Instance().Http_NewPost(m_url + _path, json, _call, _backOBJstr);
    }

    public void CreateOrder(Product _product)
    {
        string _path = "v1/player";
        string _backOBJstr = "LoadPlayer";
        System.Action<bool, string, string> _call =
            (bool b, string str, string sback) =>
            {
                Debug.Log(sback + ":b=" + b + ";str=" + str);
            };
        _oederData _data = new _oederData();
        _data.uuid = m_uuid;
        _data.product_id = _product.id;
        // String concatenation, so the price becomes the prefix followed by the product's default
        // price text.
        _data.price += _product.defaultPrice;
        string json = JsonMapper.ToJson(_data);

        HttpHelper.Instance().Http_NewPost(m_url + _path, json, _call, _backOBJstr);
    }

    
}
