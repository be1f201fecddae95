/*
 * Swaps the material of the supported renderer on the same GameObject for one that BlendMaterials
 * picks by object type, render mode and blend mode. It then carries the stored texture and tint
 * onto the new material. The serialized fields hold the state: the BlendMode and RenderMode
 * setters both go through SetBlendMode, which replaces the material and then re-runs the Texture
 * and TintColor setters. OnEnable reads back any texture already on the material before applying
 * the blend. OnDisable restores a Grab/Normal material and keeps that texture on it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BlendModes
{
    [AddComponentMenu("Effects/Blend Mode")]
    [ExecuteInEditMode]
    public class BlendModeEffect : MonoBehaviour
    {
        [SerializeField]
        private BlendMode _blendMode;

        [SerializeField]
        private RenderMode _renderMode;

        [SerializeField]
        private Texture2D _texture;

        [SerializeField]
        private Color _tintColor = Color.white;

        public BlendMode BlendMode
        {
            get { return _blendMode; }
            set { SetBlendMode(value, RenderMode); }
        }

        public RenderMode RenderMode
        {
            get { return _renderMode; }
            set { SetBlendMode(BlendMode, value); }
        }

        public Texture2D Texture
        {
            get { return _texture; }
            set
            {
                // Only mesh and particle materials receive the texture; for UI and sprite objects
                // the value is only stored, and the field is written in every case.
                if (Material)
                {
                    // Mesh
                    // Particle
                    if (ObjectType == ObjectType.MeshDefault || ObjectType == ObjectType.ParticleDefault)
                    {
                        Material.mainTexture = value;
                    }
                }
                _texture = value;
            }
        }

        public Color TintColor
        {
            get { return _tintColor; }
            set
            {
                if (Material)
                {
                    if (ObjectType == ObjectType.MeshDefault || ObjectType == ObjectType.ParticleDefault)
                    {
                        Material.color = value;
                    }
                }
                _tintColor = value;
            }
        }

        public ObjectType ObjectType
        {
            get
            {
                // Components are checked in this order, so an object with both an Image and a
                // MeshRenderer counts as UIDefault.
                if (GetComponent<Image>())
                    return ObjectType.UIDefault;
                else if (GetComponent<Text>())
                    return ObjectType.UIDefaultFont;
                else if (GetComponent<SpriteRenderer>())
                    return ObjectType.SpriteDefault;
                else if (GetComponent<MeshRenderer>())
                    return ObjectType.MeshDefault;
                else if (GetComponent<ParticleSystem>())
                    return ObjectType.ParticleDefault;
                else
                    return ObjectType.Unknown;
            }
        }

        public Material Material
        {
            get
            {
                switch (ObjectType)
                {
                    // UI graphics use the per-object material property, while the renderer cases
                    // use sharedMaterial, so a change to those materials is seen by every renderer
                    // sharing the asset.
                    case ObjectType.UIDefault: return GetComponent<Image>().material;
                    case ObjectType.UIDefaultFont: return GetComponent<Text>().material;
                    case ObjectType.SpriteDefault: return GetComponent<SpriteRenderer>().sharedMaterial;
                    case ObjectType.MeshDefault: return GetComponent<MeshRenderer>().sharedMaterial;
                    case ObjectType.ParticleDefault: return GetComponent<ParticleSystem>().GetComponent<Renderer>().sharedMaterial;
                    default: return null;
                }
            }
            set
            {
                switch (ObjectType)
                {
                    case ObjectType.UIDefault: GetComponent<Image>().material = value; break;
                    case ObjectType.UIDefaultFont: GetComponent<Text>().material = value; break;
                    case ObjectType.SpriteDefault: GetComponent<SpriteRenderer>().sharedMaterial = value; break;
                    case ObjectType.MeshDefault: GetComponent<MeshRenderer>().sharedMaterial = value; break;
                    case ObjectType.ParticleDefault: GetComponent<ParticleSystem>().GetComponent<Renderer>().sharedMaterial = value; break;
                }
            }
        }

        public void SetBlendMode(BlendMode blendMode, RenderMode renderMode = RenderMode.Grab)
        {
            // Returns before storing anything, so on an object with no supported component the
            // BlendMode and RenderMode setters leave the fields unchanged.
            if (ObjectType == ObjectType.Unknown)
                return;

            Material = BlendMaterials.GetMaterial(ObjectType, renderMode, blendMode);

            // Assigning each property to itself runs its setter again, which copies the stored
            // texture and tint onto the material just installed above.
            Texture = Texture;
            TintColor = TintColor;

            _blendMode = blendMode;
            _renderMode = renderMode;
        }

        public void OnEnable()
        {
            // Update Values from material
            if (Material && Material.mainTexture)
            {
                // Runs before SetBlendMode so that a texture already on the material replaces the
                // serialized one instead of being lost when the material is swapped.
                Texture = (Texture2D)Material.mainTexture;
            }

            SetBlendMode(BlendMode, RenderMode);
        }

        public void OnDisable()
        {
            // The texture is saved before the swap and written straight onto the Grab/Normal
            // material for every object type, unlike the Texture setter, which skips UI and sprite
            // objects.
            var savedTexture = Texture;
            Material = BlendMaterials.GetMaterial(ObjectType, RenderMode.Grab, BlendMode.Normal);
            if (Material && savedTexture)
                Material.mainTexture = savedTexture;
        }
    }
}
