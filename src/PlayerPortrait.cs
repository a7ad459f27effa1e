/*
 * Shows a game user's profile image on a renderer. If the image is already loaded it is used at
 * once; otherwise the portrait subscribes to the user's image-loaded event and requests a load.
 * The first usable texture instantiates the renderer's material and keeps its old texture as the
 * default. The object is then widened to the image's aspect ratio. OnDestroy unsubscribes and
 * destroys that material instance.
 */
using UnityEngine;
using Social;

public class PlayerPortrait : MonoBehaviour
{
    public Renderer portraitRenderer;
  
    private Material portraitMaterial;
    private GameUser gameUser;
    private Texture2D defaultImage;
  
    public void SetGameUser(GameUser gameUser)
    {
        this.gameUser = gameUser;
        if(gameUser.profileImage != null)
        {
            this.SetPortraitTexture(gameUser.profileImage);
        }
        else
        {
            gameUser.profileImageLoaded += OnProfileImageLoaded;
            gameUser.LoadProfileImage();
        }
    }
  
    private void SetPortraitTexture(Texture2D texture)
    {
        // A texture with a side of one pixel or less counts as missing and restores the default
        // image, but only if the material was already instantiated.
        if(texture != null && texture.width > 1 && texture.height > 1)
        {
            if(this.portraitMaterial == null)
            {
                this.portraitMaterial = this.portraitRenderer.material;
                this.defaultImage = this.portraitMaterial.mainTexture as Texture2D;
            }
            this.portraitMaterial.mainTexture = texture;
          
            float ratio = (float)texture.width / (float)texture.height;
            Vector3 scale = this.gameObject.transform.localScale;
            // The width is set to the depth times the aspect ratio, so a 200x100 image with a z
            // scale of 1 sets x to 2.
            scale.x = scale.z * ratio;
            this.gameObject.transform.localScale = scale;
        }
        else if(this.portraitMaterial != null)
        {
            this.portraitMaterial.mainTexture = this.defaultImage;
        }
    }
  
    // * event handlers
  
    void OnProfileImageLoaded(GameUser gameUser)
    {
        gameUser.profileImageLoaded -= OnProfileImageLoaded;
        this.SetPortraitTexture(gameUser.profileImage);
    }
  
    void OnDestroy()
    {
        if(this.gameUser != null)
        {
            this.gameUser.profileImageLoaded -= OnProfileImageLoaded;
        }
      
        if(this.portraitMaterial != null)
        {
            Destroy(this.portraitMaterial);
        }
    }
}
