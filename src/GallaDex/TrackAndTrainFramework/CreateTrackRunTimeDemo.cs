using UnityEngine;
using System.Collections.Generic;
using System;

namespace GallaDex.TrackAndTrainFramework
{
    /// <summary>
    /// This script shows the example how to create the track at runtime using these framework
    /// Select the track Type and attach this script on any gameobject with the reference of respective track containers with the reference of the tracks scripatble asset
    /// Add the index of track you want to display on Start
    /// Check the bool to enable the optional props or remove the separators on the track boundaries for HQD Roads (See Track creation manual for more details)
    /// </summary>
    public class CreateTrackRunTimeDemo : MonoBehaviour
    {
        // Select the track Type
        public CreatedRoadsAPI.TrackTypeAPI trackType;
        //Tracks scriptable for tracks data
        public BBTracksContainerScriptable tracksScriptableAsset;
        //Index of the asset in the scriptable at which you want to start conatin the tracks loaded in **-Data.txt
        public int trackIndexToPlayAtStart;
        // track containers
        public GameObject trackContainerPrefab_kart, trackContainerPrefab_race, trackContainerPrefab_hqroad,
            trackContainerPrefab_simple, trackContainerPrefab_rail;
        //Car prefab
        public GameObject carPrefab;
        //Add extra component (props or deletion of walls on road)
        public bool addExtraComponent;

        void Start()
        {
            // The track is built once at startup; there is no rebuild or cleanup, so calling this
            // again would stack a second container in the scene.
            CreateTrackRunTime();
        }

        void CreateTrackRunTime()
        {

            // spawn the respective container
            GameObject trackContainer = null;
            // The prefab chosen here must match the list and resource folder chosen for the same
            // type below; if trackType falls to the default case, trackContainer stays null and
            // the first loop iteration fails.
            switch (trackType)
            {
                case CreatedRoadsAPI.TrackTypeAPI.KartTrack:
                    trackContainer = Instantiate(trackContainerPrefab_kart);
                    break;
                case CreatedRoadsAPI.TrackTypeAPI.RedAndYellowRaceTrack:
                    trackContainer = Instantiate(trackContainerPrefab_race);
                    break;
                case CreatedRoadsAPI.TrackTypeAPI.HQDRoad:
                    trackContainer = Instantiate(trackContainerPrefab_hqroad);
                    break;
                case CreatedRoadsAPI.TrackTypeAPI.SimpleCityRoad:
                    trackContainer = Instantiate(trackContainerPrefab_simple);
                    break;
                case CreatedRoadsAPI.TrackTypeAPI.RailAndRoad:
                    trackContainer = Instantiate(trackContainerPrefab_rail);
                    break;
                default:
                    break;

            }

            // Stays at the origin when no entry index matches carStartingPositionIndex, so the car
            // then spawns above the world origin instead of on a piece.
            Vector3 startPosition = Vector3.zero;

            //get the Data.txt depending on the selected track type
            List<string> tracks = new List<string>();
            // trackIndexToPlayAtStart must be a valid index into the list for the chosen type,
            // otherwise this throws before any piece is spawned. An empty TracksData list builds
            // nothing and leaves the car at the origin.
            switch (trackType)
            {
                case CreatedRoadsAPI.TrackTypeAPI.KartTrack:
                    tracks = tracksScriptableAsset.tracksDataListTypeKart[trackIndexToPlayAtStart].TracksData;
                    break;
                case CreatedRoadsAPI.TrackTypeAPI.RedAndYellowRaceTrack:
                    tracks = tracksScriptableAsset.tracksDataListTyperace[trackIndexToPlayAtStart].TracksData;     
                    break;
                case CreatedRoadsAPI.TrackTypeAPI.HQDRoad:
                    tracks = tracksScriptableAsset.tracksDataListTypeHQRRoad[trackIndexToPlayAtStart].TracksData;
                    break;
                case CreatedRoadsAPI.TrackTypeAPI.SimpleCityRoad:
                    tracks = tracksScriptableAsset.tracksDataListTypeSimple[trackIndexToPlayAtStart].TracksData;
                    break;
                case CreatedRoadsAPI.TrackTypeAPI.RailAndRoad:
                    tracks = tracksScriptableAsset.tracksDataListTypeRoadAndRail[trackIndexToPlayAtStart].TracksData;
                    break;
                default:
                    break;
            }
            // create the tracks
            for (int i = 0; i < tracks.Count; i++)
            {
                // Each entry must hold at least one '#': the part after the first '#' names the
                // prefab to load, so an entry without one throws IndexOutOfRangeException and
                // stops building the rest of the track.
                string[] arrayTrackAndPosition = tracks[i].Split('#');
                string trackNameOnly = arrayTrackAndPosition[1];//Complete track patch name
                // The text between '(' and ')' in the same entry picks the base child "base_<n>"
                // in the container; the prefab name and base number both come from one string, so
                // the saved entry format must keep both markers.
                string prefabBase = CommonStaticData.getValueBetweenChar('(', ')', tracks[i]);// position where to spawn the track i.e. base number
                // Find returns null when the container has no child with this name, and the
                // SetParent call below then throws, so every base number stored in the data must
                // exist in the container prefab of the selected type.
                Transform reference = trackContainer.transform.Find("base_" + prefabBase);//empty gameobject for a rfeernce of Track spwan position
                GameObject track = null;
                switch (trackType)
                {
                    case CreatedRoadsAPI.TrackTypeAPI.KartTrack:
                        // Resources.Load needs the prefab under a Resources folder in this
                        // subfolder; each type has its own folder, so a name saved for one type
                        // cannot load under another. A missing prefab makes Instantiate throw.
                        track = Instantiate(Resources.Load("KartTrackPrefabs/" + trackNameOnly)) as GameObject;
                        // The comparison uses the loop index i, the position of the entry in the
                        // data list, not the base number read from the entry, so reordering the
                        // list moves the car start.
                        if (i == tracksScriptableAsset.tracksDataListTypeKart[trackIndexToPlayAtStart].carStartingPositionIndex)// check if this track id for the player to spaqwn at
                        {
                            startPosition = reference.transform.position;
                        }
                        break;
                    case CreatedRoadsAPI.TrackTypeAPI.RedAndYellowRaceTrack:
                        track = Instantiate(Resources.Load("TackPartsPrefabs/" + trackNameOnly)) as GameObject;
                        if (i == tracksScriptableAsset.tracksDataListTyperace[trackIndexToPlayAtStart].carStartingPositionIndex)
                        {
                            startPosition = reference.transform.position;
                        }
                        break;
                    case CreatedRoadsAPI.TrackTypeAPI.HQDRoad:
                        track = Instantiate(Resources.Load("TackPartsPrefabsHQDRoad/" + trackNameOnly)) as GameObject;
                        if (i == tracksScriptableAsset.tracksDataListTypeHQRRoad[trackIndexToPlayAtStart].carStartingPositionIndex)
                        {
                            startPosition = reference.transform.position;
                        }
                        break;
                    case CreatedRoadsAPI.TrackTypeAPI.SimpleCityRoad:
                        track = Instantiate(Resources.Load("TackPartsPrefabsSimpleRoad/" + trackNameOnly)) as GameObject;
                        if (i == tracksScriptableAsset.tracksDataListTypeSimple[trackIndexToPlayAtStart].carStartingPositionIndex)
                        {
                            startPosition = reference.transform.position;
                        }
                        break;
                    case CreatedRoadsAPI.TrackTypeAPI.RailAndRoad:
                        track = Instantiate(Resources.Load("RoadAndTrainPrefabs/" + trackNameOnly)) as GameObject;
                        if (i == tracksScriptableAsset.tracksDataListTypeRoadAndRail[trackIndexToPlayAtStart].carStartingPositionIndex)
                        {
                            startPosition = reference.transform.position;
                        }
                        break;
                    default:
                        break;
                }

                // place the track at its base position
                track.transform.SetParent(reference);
                track.transform.localPosition = new Vector3(0, 0, 0);
                // The base marker may carry a visible mesh used while laying out the track; it is
                // hidden so only the spawned piece shows.
                MeshRenderer referenceMesh = reference.GetComponent<MeshRenderer>();
                if (referenceMesh != null)// remove mesh renderer if any mesh attachws ot the gameobject
                {
                    referenceMesh.enabled = false;
                }


                //attaching more optional components
                if (addExtraComponent)
                {
                    //attaching more optional components according to track Type
                    switch (trackType)
                    {
                        case CreatedRoadsAPI.TrackTypeAPI.KartTrack:
                            // enabling props on the tracks gameobjects
                            if (track.GetComponent<DataOnTrackPrefab>().KartTrackProps != null)
                            {
                                track.GetComponent<DataOnTrackPrefab>().KartTrackProps.SetActive(true);
                            }

                            // enabling rails  on the tracks gameobjects
                            if (track.GetComponent<DataOnTrackPrefab>().KartTrackRails != null)
                            {
                                track.GetComponent<DataOnTrackPrefab>().KartTrackRails.SetActive(true);
                            }

                            // enabling some amout of trees on the tracks gameobjects
                            if (track.GetComponent<DataOnTrackPrefab>().KartTrackTrees != null)
                            {
                                track.GetComponent<DataOnTrackPrefab>().KartTrackTrees.SetActive(true);
                            }

                            // removing the dummy plane if the track contains one
                            Transform dummyPlaneTransform = track.transform.Find("_justPlane");
                            if (dummyPlaneTransform != null)
                            {
                                dummyPlaneTransform.gameObject.SetActive(false);
                            }
                            break;
                        case CreatedRoadsAPI.TrackTypeAPI.RedAndYellowRaceTrack:
                            // enabling some amout of lamps on the tracks gameobjects 
                            if (track.GetComponent<DataOnTrackPrefab>().RaceLamps != null)
                            {
                                track.GetComponent<DataOnTrackPrefab>().RaceLamps.SetActive(true);
                            }

                            // enabling spot lights on the tracks gameobjects    
                            if (track.GetComponent<DataOnTrackPrefab>().RaceSpotlight != null)
                            {
                                // RaceSpotlight is switched with enabled rather than SetActive, so
                                // it is a component, not a GameObject.
                                track.GetComponent<DataOnTrackPrefab>().RaceSpotlight.enabled = true;
                            }
                            // enabling tires on the tracks gameobjects
                            if (track.GetComponent<DataOnTrackPrefab>().RaceTires != null)
                            {
                                track.GetComponent<DataOnTrackPrefab>().RaceTires.SetActive(true);
                            }
                            // This turns off the race piece's own renderer whenever extras are on,
                            // so race pieces must have a MeshRenderer on the root.
                            track.GetComponent<MeshRenderer>().enabled = false;

                            break;
                        case CreatedRoadsAPI.TrackTypeAPI.HQDRoad:
                            // enabling lamps on track boundary 
                            if (track.GetComponent<DataOnTrackPrefab>().HQDTrackLamps != null)
                            {
                                track.GetComponent<DataOnTrackPrefab>().HQDTrackLamps.SetActive(true);
                            }
                            // enabling props on the track
                            if (track.GetComponent<DataOnTrackPrefab>().HQDTrackProps != null)
                            {
                                track.GetComponent<DataOnTrackPrefab>().HQDTrackProps.SetActive(true);
                            }
                            // enabling traffic light on track
                            if (track.GetComponent<DataOnTrackPrefab>().HQDTrackTrafficLight != null)
                            {
                                track.GetComponent<DataOnTrackPrefab>().HQDTrackTrafficLight.SetActive(true);
                            }

                            

                            // word Can remove is such child gameobject cotains track boundary
                            Transform canRemovePlane = track.transform.Find("_canRemove");
                            // Boundary removal has two layouts: a "_canRemove" child holding the
                            // walls, or walls baked into the root mesh. Only one is hidden, so the
                            // road surface survives when the child exists.
                            if (canRemovePlane)// if exits the plane,, disable it and dont disable the mesh renderer with current track(might not have the child gameobject
                            {
                                canRemovePlane.gameObject.SetActive(false);
                            }
                            else//if such child gameobject doesnt exits, then disable the current track mesh renderer(which does the job of rendering), and that mesh contains track boundary.
                            {
                                // With no "_canRemove" child, the whole root mesh is hidden, which
                                // removes the road surface together with the walls on such pieces.
                                track.GetComponent<MeshRenderer>().enabled = false;
                            }
                            break;

                        // Simple city roads have no optional parts, so extras change nothing for
                        // this type.
                        case CreatedRoadsAPI.TrackTypeAPI.SimpleCityRoad:

                            break;

                        case CreatedRoadsAPI.TrackTypeAPI.RailAndRoad:
                            // enabling lamps on the  track 
                            if (track.GetComponent<DataOnTrackPrefab>().RoadAndRailTrackLamps != null)
                            {
                                track.GetComponent<DataOnTrackPrefab>().RoadAndRailTrackLamps.SetActive(true);
                            }
                            // enabling power pole on the track
                            if (track.GetComponent<DataOnTrackPrefab>().RoadAndRailTrackPowerPole != null)
                            {
                                track.GetComponent<DataOnTrackPrefab>().RoadAndRailTrackPowerPole.SetActive(true);
                            }
                            // enabling props on the track
                            if (track.GetComponent<DataOnTrackPrefab>().RoadAndRailTrackProps != null)
                            {
                                track.GetComponent<DataOnTrackPrefab>().RoadAndRailTrackProps.SetActive(true);
                            }
                            // enabling traffic light on the track
                            if (track.GetComponent<DataOnTrackPrefab>().RoadAndRailTrackTrafficLight != null)
                            {
                                track.GetComponent<DataOnTrackPrefab>().RoadAndRailTrackTrafficLight.SetActive(true);
                            }

                            // word Can remove is such child gameobject cotains track boundary
                            Transform canRemovePlane2 = track.transform.Find("_canRemove");
                            if (canRemovePlane2)// if exits the plane,, disable it and dont disable the mesh renderer with current track(might not have the child gameobject
                            {
                                canRemovePlane2.gameObject.SetActive(false);
                            }
                            else//if such child gameobject doesnt exits, then disable the current track mesh renderer(which does the job of rendering), and that mesh contains track boundary.
                            {
                                track.GetComponent<MeshRenderer>().enabled = false;
                            }
                            break;
                        default:
                            break;
                    }
                }// addExtraComponent ends
            }

            //instantiate the player car
            if (carPrefab != null)
            {
                // Only the horizontal position of the start base is used; the car is dropped from
                // a fixed height of 12 so it can fall onto the track. For a base at (40, 3, -15)
                // the car spawns at (40, 12, -15) with no rotation.
                Instantiate(carPrefab, new Vector3(startPosition.x, 12, startPosition.z), Quaternion.identity);
            }

        }
    }
}
