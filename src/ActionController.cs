/*
 * Turns object clicks into two-step commands, where the previously clicked object and the newly
 * clicked one together decide which message is sent. clicked maps the clicked object's name to a
 * Clickable and shifts the old selection into last. If last was ChhotaBheem, it sends a hit
 * message with the target's X and Z to the ChhotaBheem object. If last was Kalia and the new click
 * is Ground, it sends WalkHit to Kalia. The pair is static, so it is shared across every caller,
 * and it resets to Null after each dispatched command.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionController : MonoBehaviour
{
    public enum Clickable
    {
        Chhota,
        ChhotaBheem,
        Kalia,
        Bheem,
        Ladoo,
        BancaDeLadoos,
        BowWithLadoos,
        Ground,
        TreeWithoutWall,
        Null
    }

    /// <summary>
    /// Static, so any receiver that calls clicked advances the same selection pair.
    /// </summary>
    static Clickable last = Clickable.Null;
    static Clickable current = Clickable.Null;

    const string CHHOTA_GALO = "ChhotaGalo";
    const string CHHOTA_BHEEM = "ChhotaBheem";
    const string BANCA_LADOOS = "BancaDeLadoos";
    const string BOW_WITH_LADOOS = "BowWithLadoos";
    const string LADOO = "Ladoo";
    const string KALIA = "Kalia";
    const string GROUND = "Ground";
	const string TREE = "TreeWithoutWall";

    static Dictionary<string, int> f;
    void Start()
    { 

    }

    void Update()
    {
        
     
      
    }
                                  
    

    /// <summary>
    /// Receivers call this on a TouchHit. Example: a click on ChhotaBheem sets current to
    /// ChhotaBheem and last to Null, so nothing happens. A following click on Ground makes last
    /// ChhotaBheem and current Ground, and WalkHit is sent with the ground's X and Z.
    /// </summary>
    public static void clicked(GameObject clickedObject)
    {
        last = current;
        // The match is on the exact GameObject name; any other name, including one with an added
        // suffix, yields Null.
        switch (clickedObject.name)
        {
            case CHHOTA_BHEEM: {
					current = Clickable.ChhotaBheem;
					break;
				}
            case KALIA: {
					current = Clickable.Kalia;
					break;
				}
            case BANCA_LADOOS: {
					current = Clickable.BancaDeLadoos;
					break;
				}
             case BOW_WITH_LADOOS: {
				current = Clickable.BowWithLadoos;
				break;
				}
            case LADOO: {
					current = Clickable.Ladoo;
					break;
				}
             case GROUND: {
					current = Clickable.Ground;
					break;
				}
			case TREE: {
					current = Clickable.TreeWithoutWall;
					break;
				}
            default: {
				current = Clickable.Null;
				break;
				}
        }
        // Pairs with no case below leave both values untouched, so the new click becomes the first
        // half of the next pair.
        switch (last)
        {
            case Clickable.ChhotaBheem:{
					GameObject chhotaObj;
					switch (current) {
						case Clickable.BancaDeLadoos: {
                	// The character is looked up by its name constant on each command rather than
                	// being cached.
                	chhotaObj = Util.GetGameObject(ActionController.CHHOTA_BHEEM);
					BancaDeLadoos banca = clickedObject.GetComponent<BancaDeLadoos> ();
					// point holds the target's X and Z properties; for BancaDeLadoos these are its
					// stored values shifted by +6 and -5.
					float[] point = { banca.X, banca.Z };

					Util.SendMessage (clickedObject, chhotaObj, "BancaHit", point);

					// Clearing both ends the command, so a third click cannot reuse ChhotaBheem as
					// the first half.
					last = Clickable.Null;
					current = Clickable.Null;
					break;
					}
						case Clickable.Ladoo: {
							chhotaObj = Util.GetGameObject(ActionController.CHHOTA_BHEEM);
							Ladoo ladoo = clickedObject.GetComponent<Ladoo> ();
							float[] point = { ladoo.X, ladoo.Z };

							Util.SendMessage (clickedObject, chhotaObj, "LadooHit", point);

							last = Clickable.Null;
							current = Clickable.Null;
							break;
							}
							case Clickable.TreeWithoutWall: {
							chhotaObj = Util.GetGameObject(ActionController.CHHOTA_BHEEM);
							TreeWithoutWall tree = clickedObject.GetComponent<TreeWithoutWall> ();
							float[] point = { tree.X, tree.Z };

							Util.SendMessage (clickedObject, chhotaObj, "TreeHit", point);

							last = Clickable.Null;
							current = Clickable.Null;
							break;
							}
							case Clickable.BowWithLadoos: {
							chhotaObj = Util.GetGameObject(ActionController.CHHOTA_BHEEM);
							BowWithLadoos bow = clickedObject.GetComponent<BowWithLadoos> ();
							float[] point = { bow.X, bow.Z };

							Util.SendMessage (clickedObject, chhotaObj, "LadoosHit", point);

							last = Clickable.Null;
							current = Clickable.Null;
							break;
							}
						case Clickable.Ground: {
							chhotaObj = Util.GetGameObject(ActionController.CHHOTA_BHEEM);
							Ground ground = clickedObject.GetComponent<Ground> ();
							float[] point = { ground.X, ground.Z };

							Util.SendMessage (clickedObject, chhotaObj, "WalkHit", point);

							last = Clickable.Null;
							current = Clickable.Null;
							break;
							}
						case Clickable.Kalia: {
							chhotaObj = Util.GetGameObject(ActionController.CHHOTA_BHEEM);

							// ChaseHit goes both to the clicked Kalia itself and to ChhotaBheem,
							// each with an empty array, since no point is carried.
							Util.SendMessage (clickedObject, clickedObject, "ChaseHit", new float[0]);
							Util.SendMessage (clickedObject, chhotaObj, "ChaseHit", new float[0]);
							
							last = Clickable.Null;
							current = Clickable.Null;
							break;
							}
						}
                 break;
				}

             // Kalia reacts only to a Ground click; any other second click leaves last as Kalia
             // and current as that object.
             case Clickable.Kalia: {
					GameObject kaliaObj;
					switch (current) {
						case Clickable.Ground: {
							kaliaObj = Util.GetGameObject(ActionController.KALIA);
							Ground ground = clickedObject.GetComponent<Ground>();
							float[] point = { ground.X, ground.Z };

							Util.SendMessage(clickedObject, kaliaObj, "WalkHit", point);

							last = Clickable.Null;
							current = Clickable.Null;
							break;
						}
					}
                 	break;
				}
           // A click after a Ladoo triggers nothing.
           case Clickable.Ladoo: {
                 break;
            }

        }
    }
}
