/*
 * Object pool for photo and cellpoint instances. Init builds 52 inactive photos and 22 inactive
 * cellpoints once, from Start or from whichever Create call comes first. A Create method hands out
 * the first inactive instance after calling its Reset. When all are in use, it instantiates a new
 * one, adds it to the list and returns it without Reset. An instance goes back to the pool by
 * deactivating itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class gameObjectManager : MonoBehaviour {
	public enum ObjectKind{
		Photo,
	}

	public GameObject photoPrefab;
	public GameObject cellpointPrefab;
	public GameObject celltimebonusPrefab;

	private List<photo> m_photos;
	private List<cellpoint> m_cellpoints;

	private bool m_init;

	void Start () {
		Init();
	}
	
	private void Init(){
		if (!m_init) {
			m_photos = new List<photo>();
			m_cellpoints = new List<cellpoint>();
			m_init = true;

			for( int i=0; i<52; i++ ){
				GameObject go = (GameObject)Instantiate( photoPrefab );
				photo p = go.GetComponent<photo>();
				m_photos.Add( p );
				go.SetActive( false );
			}
			for( int i=0; i<22; i++ ){
				GameObject go = (GameObject)Instantiate( cellpointPrefab );
				cellpoint p = go.GetComponent<cellpoint>();
				m_cellpoints.Add( p );
				go.SetActive( false );
			}
		}
	}

	void Update () {
	}

	public photo CreatePhoto(){
		if (!m_init) {
			Init();
		}

		photo p = null;
		foreach (photo i in m_photos) {
			//Start 等が完了していない場合があるので、コンポーネントにアクセスするのはやめる

			if( !i.gameObject.activeSelf ){
				p = i;
				p.Reset();
				break;
			}
		}
		if (p == null) {
			// A fresh instance is active as instantiated, so it already counts as taken.
			GameObject go = (GameObject)Instantiate( photoPrefab );
			p = go.GetComponent<photo>();
			m_photos.Add( p );
		}
		return p;
	}

	public cellpoint CreateCellPoint(){
		if (!m_init) {
			Init();
		}

		cellpoint c = null;
		foreach (cellpoint i in m_cellpoints) {
			//Start 等が完了していない場合があるので、コンポーネントにアクセスするのはやめる
			
			if( !i.gameObject.activeSelf ){
				c = i;
				c.Reset();
				break;
			}
		}
		if (c == null) {
			GameObject go = (GameObject)Instantiate( cellpointPrefab );
			c = go.GetComponent<cellpoint>();
			m_cellpoints.Add( c );
		}
		return c;
	}
}
