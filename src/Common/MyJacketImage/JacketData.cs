/*
 * Holds the asset names that JacketPhoto.Create loads: body, face and making images for a left and
 * a right character, plus background, effect and logo.
 */
namespace Game.Common.MyJacketImage
{
    
    public class JacketData
    {
        public string leftBodyName;
        public string leftFaceName;
        public string leftMakingName;

        public string rightBodyName;
        public string rightFaceName;
        public string rightMakingName;

        public string backgroundName;
        public string effectName;
        public string logoName;

        /// <summary>
        /// Arguments follow field order: the left body, face and making, then the right ones, then
        /// background, effect and logo.
        /// </summary>
        public JacketData(string lb, string lf, string lm, string rb, string rf, string rm, string b, string e, string l)
        {
            leftBodyName = lb;
            leftFaceName = lf;
            leftMakingName = lm;

            rightBodyName = rb;
            rightFaceName = rf;
            rightMakingName = rm;

            backgroundName = b;
            effectName = e;
            logoName = l;
        }
        /// <summary>
        /// シングルジャケットで使用する
        /// </summary>
        /// <param name="lb"></param>
        /// <param name="lf"></param>
        /// <param name="lm"></param>
        /// <param name="b"></param>
        /// <param name="e"></param>
        /// <param name="l"></param>
        public JacketData(string lb, string lf, string lm, string b, string e, string l) 
        {
            // The single-jacket form sets only the left side; the three right-side names stay null
            // and are still passed on to the sprite loader by JacketPhoto.Create.
            leftBodyName = lb;
            leftFaceName = lf;
            leftMakingName = lm;

            backgroundName = b;
            effectName = e;
            logoName = l;
        }
    }
}
