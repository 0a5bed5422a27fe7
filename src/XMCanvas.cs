/*
 * Paints player strokes onto a render texture that the object's material samples, and tracks how
 * much of the surface has been covered. Awake builds the render texture, a grid of coverage tiles
 * and the brush material. DrawPoint turns a world position or ray into a UV hit on this object's
 * mesh, stamps the brush there and marks the hit tile. IsFinishDraw compares the covered share of
 * tiles with a rate, Clear resets pixels and tiles together, and SaveResultToTexture composites
 * the material's textures into a caller-supplied Texture2D.
 */
using UnityEngine;

[RequireComponent(typeof(MeshCollider))]
public class XMCanvas : MonoBehaviour {
    /// <summary>
    /// Size of one coverage tile in UV space, set by CreateFilledSign so that the tiles always span
    /// the full 0 to 1 range.
    /// </summary>
    protected Vector2 mTileLocationSize = new Vector2(0,0);
    public int TextureWith = 256;
    public int TextureHeigth = 256;
    public int FillTileSpace = 50;  //Fill Tile Space
    /// <summary>
    /// Share of tiles IsFinishDraw() needs; the default 1 means every tile must be touched at least
    /// once.
    /// </summary>
    public float FillRate = 1;
    public string PaintShader = "LBShader/Draw Texture";
    public Color ClearColor = new Color(0,0,0,0);
    public RenderTexture mRenderTexture;
	protected Texture mNoneTexture;
    protected Material mPaintMat;
    protected int mFillNumU = 0;
    protected int mFillNumV = 0;
    /// <summary>
    /// One flag per tile in row-major order (row = v tile, column = u tile); mCurFillCount counts
    /// the true flags so progress never needs a rescan.
    /// </summary>
    protected bool[] mFillSign;
    protected int mCurFillCount = 0;
    protected Material mCanvasMaterial;
    private Renderer renderer;
    public Texture PaintBrush;

    /// <summary>
    /// Setting the material binds the stroke render texture as _DrawTex, so it must be set after
    /// Awake has created mRenderTexture.
    /// </summary>
    public Material CanvasMaterial {
        get {
            return mCanvasMaterial;
        }
        set {
            mCanvasMaterial = value;
            mCanvasMaterial.SetTexture("_DrawTex", mRenderTexture);
            mCanvasMaterial.SetFloat("_BeginDraw", 1);
        }
    }


    /// <summary>
    /// Looks up the MeshRenderer on every read and caches it in the field.
    /// </summary>
    public Renderer Renderer {
        get {
            return renderer = gameObject.GetComponent<MeshRenderer>();
        }
    }
    /// <summary>
    /// Order matters: textures load first, then the render texture, then the tile grid sized from
    /// the same texture dimensions, then the brush material DrawPoint uses.
    /// </summary>
    void Awake () {
        CreateNoneTexture();
        CreateBoard();
        CreateFilledSign();
        SetPaintBrushShader(PaintShader);
    }

    /// <summary>
    /// Starts every canvas from ClearColor with zero coverage before any stroke.
    /// </summary>
    void Start () {
        Clear();
    }

    void OnDestroy () {
        mRenderTexture.Release ();
        Destroy (mRenderTexture);
		mNoneTexture = null;
		mRenderTexture = null;
    }
        

		
	protected void CreateFilledSign(){
		// Integer division drops the remainder: 256 / 50 gives 5, so the grid is 5 by 5 with 25
		// tiles.
		mFillNumU = TextureWith/FillTileSpace;
		mFillNumV = TextureHeigth/FillTileSpace;
		mFillSign = new bool[mFillNumU*mFillNumV];
		for(int i = 0; i< mFillSign.Length;++i) {
			mFillSign[i] = false;
		}


		// With 5 tiles per side each tile is 0.2 wide in UV, so leftover pixels are absorbed into
		// the tiles rather than left uncounted.
		mTileLocationSize.Set(1.0f/mFillNumU, 1.0f/mFillNumV);
	}
	protected void CreateNoneTexture()
	{
		mNoneTexture = Resources.Load<Texture> ("Textures/none_texture");
        if (PaintBrush == null) {
            PaintBrush = Resources.Load<Texture>("Effect/Texture/Brush");
        }
				
	}
    protected void CreateBoard() {
        mRenderTexture = new RenderTexture(TextureWith, TextureHeigth, 16, RenderTextureFormat.ARGB32);
        mRenderTexture.Create();
        // Rebinds the new texture if a material was assigned before the board existed.
        if (mCanvasMaterial != null) {
            mCanvasMaterial.SetTexture("_DrawTex",mRenderTexture);
            mCanvasMaterial.SetFloat("_BeginDraw", 1);
        }
    }
        

	protected void ClearTexture(RenderTexture rtt , Color color) 
	{
		// The active render texture is saved and restored so the clear does not disturb whatever
		// was being rendered.
		RenderTexture preRT = RenderTexture.active;
		RenderTexture.active = rtt;

		GL.PushMatrix ();
		GL.LoadPixelMatrix (0, rtt.width, rtt.width, 0);

		Material rttClearMat = new Material (Shader.Find ("LBShader/CoverDest"));
		rttClearMat.color = color;

		// Covers the target by drawing the placeholder texture over it with a material tinted to
		// the clear colour.
		Graphics.DrawTexture (new Rect (0, 0, rtt.width, rtt.width), mNoneTexture, rttClearMat);
		GL.PopMatrix ();
		Destroy (rttClearMat);
		RenderTexture.active = preRT;
	}


    protected void RenderToTexture(RenderTexture dest, Texture src,Vector2 posInPixel, Color color, Vector2 scale)
    {
        //save the pre render texture;
        Vector2 pixelSZ = new Vector2();
        // Brush size in pixels is the brush texture size times scale, e.g. a 64 by 64 brush at
        // scale 0.5 gives a 32 by 32 stamp.
        pixelSZ.x = scale.x *src.width; 
        pixelSZ.y = scale.y *src.height;

        RenderTexture preRT = RenderTexture.active;
        mPaintMat.color = color;
        RenderTexture.active = dest;
        GL.PushMatrix();
        // Pixel matrix with y growing downward from the top, so the stamp rect is centred on
        // posInPixel by subtracting half its size.
        GL.LoadPixelMatrix(0f, dest.width, dest.height, 0f);
        Graphics.DrawTexture(new Rect(posInPixel.x - pixelSZ.x / 2,posInPixel.y - pixelSZ.y / 2,pixelSZ.x, pixelSZ.y)
            ,src,mPaintMat);
        GL.PopMatrix();
        RenderTexture.active = preRT;
    }

    public void SetDefaultCanvasMaterial() {
        CanvasMaterial = gameObject.GetComponent<Renderer>().material;
    }

    public void SetPaintBrushShader(string name) {
        mPaintMat = new Material(Shader.Find(name));
    }
    public bool DrawPoint(Vector3 worldPos,Color color, Vector2 scale) {
        // Builds a ray from the main camera through worldPos, so the point is hit as the player
        // sees it.
        Ray ray = new Ray(Camera.main.transform.position, (worldPos - Camera.main.transform.position).normalized);
        return DrawPoint(ray, color, scale);
    }
    public bool DrawPoint(Ray ray,Color color, Vector2 scale) {
        bool contains = false;
        RaycastHit[] hits;
        // RaycastAll lets the canvas be hit even when other colliders lie in front of it along the
        // ray.
        hits = Physics.RaycastAll(ray);
        for (int i = 0; i < hits.Length; ++i) {
            RaycastHit hit = hits[i];
            MeshCollider meshCollider = hit.collider as MeshCollider;
            // hit.textureCoord is only filled in for non-convex MeshColliders, hence the convex
            // check.
            if (meshCollider != null && meshCollider.gameObject == gameObject &&
                !meshCollider.convex) {
                contains = true;
                Vector2 pixelUV = hit.textureCoord;                
                // UV v is flipped for the top-down pixel matrix: uv (0.5, 0.25) on 256 by 256
                // stamps at pixel (128, 192).
                RenderToTexture(mRenderTexture, PaintBrush, new Vector2(pixelUV.x * TextureWith, (1 - pixelUV.y) * TextureHeigth),color, scale);
                int fillIdx = Mathf.Min((int)(pixelUV.x / mTileLocationSize.x), mFillNumU - 1);
                int fillIdy = Mathf.Min((int)(pixelUV.y / mTileLocationSize.y ), mFillNumV - 1);

                // Tracing uv (0.5, 0.25) with 0.2 tiles: column 2, row 1, so the index is 1 * 5 +
                // 2 = 7; a tile counts once however often it is painted.
                int fillId = (int)(fillIdy * mFillNumU + fillIdx);
                if (!mFillSign[fillId]) {
                    mFillSign[fillId] = true;
                    mCurFillCount++;
                }
                Debug.DrawLine(ray.origin, hit.point, Color.red, 1.0f);
            }
        }
        return contains;
    }

    /// <summary>
    /// Coverage ratio, e.g. 20 of 25 tiles gives 0.8, which fails the default FillRate of 1.
    /// </summary>
    public bool IsFinishDraw() {
        Debug.Log ("Draw Rate:" + mCurFillCount / (float)mFillSign.Length);
        return mCurFillCount / (float)mFillSign.Length >= FillRate;
	}
	public bool IsFinishDraw(float passingRate){
		Debug.Log ("Draw Rate:" + mCurFillCount / (float)mFillSign.Length);
		return mCurFillCount / (float)mFillSign.Length >= passingRate;
	}
    public void BlendToTarget() {
        if (mCanvasMaterial != null) {
            mCanvasMaterial.SetFloat("_IsBlendToTarget", 1);
        }
    }

    /// <summary>
    /// Resets pixels and coverage together, unlike ClearDrawRender, which keeps the tile count.
    /// </summary>
    public void Clear() {
        if (mRenderTexture) {
            ClearTexture(mRenderTexture, ClearColor);
        }
        if (mFillSign != null) {
            for (int i = 0; i < mFillSign.Length; i++) {
                mFillSign[i] = false;
            }
        }
        mCurFillCount = 0;
    }

    public void ClearDrawRender() {
        if (mRenderTexture) {
            ClearTexture(mRenderTexture, ClearColor);
        }
    }

    public void SetTargetTexture(string path) {
        if (mCanvasMaterial != null) {
            mCanvasMaterial.SetTexture("_TargetTex",Resources.Load<Texture>(path));
        }
    }


    public void SetOriginTexture(string path) {
        if (mCanvasMaterial != null) {
            mCanvasMaterial.SetTexture("_MainTex",Resources.Load<Texture>(path));
        }
    }

    /// <summary>
    /// Needs CanvasMaterial set with a _MainTex; the result has _MainTex's size, and savedTexture
    /// must be at least that large for ReadPixels.
    /// </summary>
    public void SaveResultToTexture(ref Texture2D savedTexture) {
        Material mat = new Material(Shader.Find("Custom/CanvasCleanEffectSave"));
        mat.SetTexture("_MainTex", mCanvasMaterial.GetTexture("_MainTex"));
        mat.SetTexture("_TargetTex", mCanvasMaterial.GetTexture("_TargetTex"));
        mat.SetTexture("_DrawTex", mCanvasMaterial.GetTexture("_DrawTex"));
        mat.SetFloat("_BeginDraw", 1);
        Texture renderTexture = mCanvasMaterial.GetTexture("_MainTex");

		RenderTexture preRT = RenderTexture.active;
		// A temporary target the size of _MainTex receives the composite of origin, target and
		// stroke textures.
		RenderTexture rttDraw = new RenderTexture (renderTexture.width,renderTexture.height,0,RenderTextureFormat.ARGB32);
		rttDraw.Create ();

		RenderTexture.active = rttDraw;
		GL.PushMatrix ();
		GL.LoadPixelMatrix (0, rttDraw.width, rttDraw.height, 0);


		Graphics.DrawTexture (new Rect(0,0, renderTexture.width,renderTexture.height),renderTexture,mat);
		GL.PopMatrix ();

		Texture2D curTex = savedTexture;
		// ReadPixels copies from the active render texture, so this must run before
		// RenderTexture.active is restored.
		curTex.ReadPixels (new Rect (0, 0, rttDraw.width,rttDraw.height), 0, 0, false);
		curTex.Apply (false);

		RenderTexture.active = preRT;
		rttDraw.Release ();
		Destroy (rttDraw);
		Destroy (mat);
    }
}
