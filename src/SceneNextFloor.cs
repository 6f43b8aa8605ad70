/*
 * Moves on to SceneAction once per enable: OnEnableScene arms the status and the next Update
 * changes scene.
 */
using UnityEngine;

public class SceneNextFloor : SceneObject {
    private ENEXT_FLOOR_SCENE_STATUS m_eStatus = ENEXT_FLOOR_SCENE_STATUS.eMIN;

    public override void OnEnableScene()
    {
        m_eStatus = ENEXT_FLOOR_SCENE_STATUS.eNEXT_FLOOR;
    }

    public override void OnDisableScene() {
    }

    // Use this for initialization
    void Start() {
        m_eStatus = ENEXT_FLOOR_SCENE_STATUS.eMIN;
    }

    // Update is called once per frame
    void Update() {
        if (m_eStatus == ENEXT_FLOOR_SCENE_STATUS.eNEXT_FLOOR) {
            SceneManager.ChangeScene("SceneAction");
            // Setting eEND stops the change from repeating on later frames until the scene is
            // enabled again.
            m_eStatus = ENEXT_FLOOR_SCENE_STATUS.eEND;
        }
    }
}
