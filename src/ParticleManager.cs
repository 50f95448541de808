using UnityEngine;
using System.Collections.Generic;

public class ParticleManager : MonoBehaviour {
	public GameObject[] _pool;
	/// <summary>
	/// The lists are static, so they outlive this component and keep filling if a second manager
	/// runs the create calls.
	/// </summary>
	public static List<GameObject> _lvPool = new List<GameObject>();
    public static List<ParticleSystem> particleSystemPool = new List<ParticleSystem>();
	
	public static ParticleManager instance;

	void OnEnable()
	{
		// Only the first enabled manager builds the pools; later copies leave the static lists
		// untouched.
		if(instance == null)
		{
			instance = this;
            CreateFXPool(FXID.VAPORBRICK, 10);
			CreatePool(FXID.CASH_A, 20);
			CreatePool(FXID.SPARK3, 20);
			CreateFXPool(FXID.PSEEKER, 20);
			CreateFXPool(FXID.BOSSBULLET, 10);
			CreatePool(FXID.KILLERFLOOR, 1);
		}
	}

	// Use this for initialization
	public void Start () {}

	public void GetFX(FXID type, Vector3 pos, Quaternion rot)
	{
		// Each call makes a new instance and never uses the pool.
		Instantiate(_pool[(int)type], pos, rot); // sem cache
	}
    
    public void GetFX(FXID type, Vector3 pos)
    {
        Instantiate(_pool[(int)type], pos, _pool[(int)type].transform.rotation); // sem cache
    }

    public GameObject GetFXWithCopy(FXID type, Vector3 pos, Quaternion rot)
    {
        return Instantiate(_pool[(int)type], pos, rot) as GameObject;
    }

    public void CreatePool(FXID type, int amount)
    {
        for (int i = 0; i < amount; i++)
        {
			_lvPool.Add((GameObject)Instantiate(_pool[(int)type])); // caregando de acordo com o arranjo preestabelecido
			// Pooled objects survive scene loads, so the indexes into the static lists stay valid
			// across levels.
			DontDestroyOnLoad(_lvPool[_lvPool.Count - 1]);
			if (_lvPool[_lvPool.Count-1].particleEmitter != null)
			{ 
				_lvPool[_lvPool.Count - 1].particleEmitter.emit = false; // tipo de desabilitado do partic system
				_lvPool[_lvPool.Count - 1].GetComponent<ParticleAnimator>().autodestruct = false;
				_lvPool[_lvPool.Count - 1].active = false; // NÃO DESTRÓI DELES
            }
            else
            {
                particleSystemPool.Add(_lvPool[_lvPool.Count - 1].GetComponent<ParticleSystem>());
                particleSystemPool[particleSystemPool.Count-1].playOnAwake = false;
                particleSystemPool[particleSystemPool.Count - 1].Stop();
            }
		}
    }

    public void CreateFXPool(FXID type, int amount)
    {
        for (int i = 0; i < amount; i++)
        {
			_lvPool.Add((GameObject)Instantiate(_pool[(int)type])); // caregando de acordo com o arranjo preestabelecido
			DontDestroyOnLoad(_lvPool[_lvPool.Count - 1]);
			_lvPool[_lvPool.Count-1].SetActiveRecursively(false); // tipo de desabilitado do gameobj
        }
    }

    public void CallPoolTypeFX(FXID type, Vector3 pos)
    {
        for (int i = 0; i < _lvPool.Count; i++)
        {
			// Pooled objects are matched to a type only by the prefab's tag, so two FXID prefabs
			// that share a tag draw from each other's entries in _lvPool.
			if (_lvPool[i].tag == _pool[(int)type].tag && !_lvPool[i].active)
			{
				// efeito liberado
				_lvPool[i].SetActiveRecursively(true);
				_lvPool[i].transform.position = pos;
				return; // para o for em caso de posicionar o efeito em um efeito dummy
			}
		}
    }
    
    public GameObject CallPoolTypeFXWithCopy(FXID type, Vector3 pos)
    {
        for (int i = 0; i < _lvPool.Count; i++)
        {
			if (_lvPool[i].tag == _pool[(int)type].tag && !_lvPool[i].active)
			{
				// efeito liberado
				_lvPool[i].SetActiveRecursively(true);
				_lvPool[i].transform.position = pos;
				
				return _lvPool[i]; // para o for em caso de posicionar o efeito em um efeito dummy
			}
		}
        // Returns null when every entry with a matching tag is busy; callers must check for it.
        return null; // caso não tenha pegado nada...
    }

    public void CallPoolTypePartSystem(FXID type, Vector3 pos) // para disparar o sistema de particulas
    {
        for (int i = 0; i < particleSystemPool.Count; i++)
        {
            // An entry counts as free only while it is not playing.
            if (particleSystemPool[i].tag == _pool[(int)type].tag && !particleSystemPool[i].isPlaying)
            {
                // Clear runs before the move so leftover particles are not drawn at the old
                // position.
                particleSystemPool[i].Clear(); // para resetar caso tenha restado algo.
                particleSystemPool[i].gameObject.transform.position = pos;
                particleSystemPool[i].Play();
                return; // para o for em caso de posicionar o efeito em um efeito dummy
            }
        }
    }

    public void FixedUpdate()
    {
        // Ajuda comparar a emissão de particulas ao strorage de todas elas (algumas ñ se extinguem facilmente)
        for (int i = 0; i < particleSystemPool.Count; i++)
        {
            // Any system that is not playing gets Clear and Stop on every physics step, which
            // drops leftover particles that would otherwise linger.
            if (!particleSystemPool[i].isPlaying)
            {
                particleSystemPool[i].Clear();
                particleSystemPool[i].Stop();
            }
        }
    }

    public void CallPoolType(FXID type, Vector3 pos)
    {
        for (int i = 0; i < _lvPool.Count; i++)
        {
			// An entry that is inactive but still emitting is left as it is and the search moves on.
			if (_lvPool[i].tag == _pool[(int)type].tag && _lvPool[i].particleEmitter != null && !_lvPool[i].active)
			{
				if (_lvPool[i].particleEmitter.emit == false)
				{
	                // efeito liberado
					_lvPool[i].active = true;
					_lvPool[i].transform.position = pos;
					_lvPool[i].particleEmitter.emit = true;
					return; // para o for em caso de posicionar o efeito em um efeito dummy
				}
			}
		}
    }

	public GameObject CallPoolTypeWithCopy(FXID type, Vector3 pos)
	{
		for (int i = 0; i < _lvPool.Count; i++)
		{
			// Unlike the other lookups, this one does not skip active objects; a free emitter is
			// one whose emit flag is false, and a ParticleSystem is free when it is not playing.
			if (_lvPool[i].tag == _pool[(int)type].tag)
			{
				if (_lvPool[i].particleEmitter != null)
				{ 
					if (_lvPool[i].particleEmitter.emit == false)
					{
						// efeito liberado
						_lvPool[i].transform.position = pos;
						_lvPool[i].particleEmitter.emit = true;
						
						return _lvPool[i]; // para o for em caso de posicionar o efeito em um efeito dummy
					}
				}
                else if (_lvPool[i].GetComponent<ParticleSystem>() != null)
                {
                    if (_lvPool[i].GetComponent<ParticleSystem>().isPlaying == false)
					{						
						_lvPool[i].transform.position = pos;
						
						return _lvPool[i]; // para o for em caso de posicionar o efeito em um efeito dummy
					}
                }
                else if (!_lvPool[i].active)
                {
                    // Entries with neither an emitter nor a ParticleSystem are taken on the first
                    // inactive tag match.
                    _lvPool[i].transform.position = pos;
                    _lvPool[i].SetActiveRecursively(true);
                    return _lvPool[i];
                }
			}
		}
		return null; // caso não tenha pegado nada...
	}

    public void ResetPool()
    {
        for (int i = 0; i < _lvPool.Count; i++)
        {
			if(_lvPool[i].particleEmitter != null && _lvPool[i].particleEmitter.emit)
			{ 
				_lvPool[i].particleEmitter.emit = false;
			}
			// Every entry but the particle systems' is deactivated recursively, which also turns off
			// any of its children that are still active; CallPoolTypePartSystem plays those in place.
			if(!particleSystemPool.Contains(_lvPool[i].GetComponent<ParticleSystem>()))
			{
                _lvPool[i].SetActiveRecursively(false);
			}
		}
    }
}
