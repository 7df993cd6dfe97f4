/*
 * Plays a coin-burst animation. Each penny jumps out from above the chosen cup to its own scatter
 * spot, pauses, slides to one shared collection point, and then hides itself. Every penny gets its
 * own DOTween sequence, and all the sequences start together. Only the first penny's sequence pays
 * out coins.
 */
using UnityEngine;
using DG.Tweening;

public class CupGamePenniesView : BumboElement {
    public GameObject[] pennies;

    public void PennyBurst(int _cup_index){
        // Positions and rotations are looked up by penny index, so the pennies array can hold at
        // most six entries before these lookups go out of range.
        Vector3[] end_position_array = new Vector3[]{ new Vector3(-0.21f, -0.42f, 0.27f), new Vector3(0.36f, -0.55f, 0.08f), new Vector3(0.95f, -0.47f, 0.26f), new Vector3(0.09f, -0.39f, 0.84f), new Vector3(0.66f, -0.54f, 0.7f), new Vector3(0.4f, -0.7f, 0.45f) };
        Vector3[] end_rotation_array = new Vector3[]{ new Vector3(6.5f, 0, -10.79f), new Vector3(9.72f, 0, 0), new Vector3(7.08f, 0, 10.11f), new Vector3(-13.61f, 0, -9.95f), new Vector3(-9.88f, 0, -12.63f), new Vector3(-29.30f, 0, -15.41f) };

        // _cup_index picks the start x: 0 gives -0.4, 1 gives 0, 2 gives 0.4, and any other value
        // throws.
        float[] start_position_x = new float[]{ -0.4f, 0, 0.4f };

        for (short i = 0; i < pennies.Length; i++){
            Sequence pennySequence = DOTween.Sequence();
            // The penny is kept in a per-iteration local because the deactivate callback runs
            // after the loop has finished, when the shared loop counter no longer points at this
            // penny.
            GameObject penny = pennies[i];
            pennies[i].SetActive(true);
            pennies[i].transform.localPosition = new Vector3( start_position_x[_cup_index], 0, 0);
            pennies[i].transform.rotation = Quaternion.Euler( new Vector3(90, 0, 0) );

            pennySequence.Append(pennies[i].transform.DOLocalMove( end_position_array[i], 0.5f ).SetEase(Ease.OutQuad)).Join(pennies[i].transform.DOLocalRotate( end_rotation_array[i], 0.5f ).SetEase(Ease.OutQuad)).AppendInterval( 1.0f ).Append(pennies[i].transform.DOLocalMove( new Vector3(1.97f, -0.41f, 0.73f), 0.2f).SetEase(Ease.InQuad));
            // Only penny 0 adds six coins, when it reaches the collection point, so the reward is
            // paid once per burst however many pennies there are.
            if (i == 0){
                pennySequence.AppendCallback( delegate{
                    app.controller.ModifyCoins( 6 );
                } );
            }
            pennySequence.AppendCallback( delegate{
                penny.SetActive(false);
            } );
        }
    }
}
