/*
 * Stand-in for the TWAIN data source manager (twain_32.dll / TWAINDSM.dll) and a scanner behind it.
 * It offers ONE data source, "CyraNia Blank Scanner", that answers capability negotiation and
 * delivers blank (white) pages of the negotiated size, resolution and pixel type by native
 * transfer: a DIB in a memory handle from the manager's own memory functions (DAT_ENTRYPOINT).
 * Structures and constants follow the TWAIN specification (2-byte packing, as twain.h).
 * Built by .ci/run: gcc -shared -fPIC -o stubs/Twain/libtwaindsm.so stubs/Twain/twaindsm.c
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#pragma pack(push, 2)
typedef struct { int16_t Whole; uint16_t Frac; } TW_FIX32;
typedef struct { uint16_t MajorNum, MinorNum, Language, Country; char Info[34]; } TW_VERSION;
typedef struct {
    uint32_t Id; TW_VERSION Version; uint16_t ProtocolMajor, ProtocolMinor; uint32_t SupportedGroups;
    char Manufacturer[34], ProductFamily[34], ProductName[34];
} TW_IDENTITY;
typedef struct { uint16_t Cap, ConType; void *hContainer; } TW_CAPABILITY;
typedef struct { uint16_t ItemType; uint32_t Item; } TW_ONEVALUE;
typedef struct { uint16_t ItemType; uint32_t NumItems, CurrentIndex, DefaultIndex; uint8_t ItemList[1]; } TW_ENUMERATION;
typedef struct { uint16_t ItemType; uint32_t MinValue, MaxValue, StepSize, DefaultValue, CurrentValue; } TW_RANGE;
typedef struct { uint16_t ItemType; uint32_t NumItems; uint8_t ItemList[1]; } TW_ARRAY;
typedef struct { uint16_t ShowUI, ModalUI; void *hParent; } TW_USERINTERFACE;
typedef struct { void *pEvent; uint16_t TWMessage; } TW_EVENT;
typedef struct { uint16_t Count; uint32_t EOJ; } TW_PENDINGXFERS;
typedef struct { uint16_t ConditionCode, Data; } TW_STATUS;
typedef struct { TW_FIX32 Left, Top, Right, Bottom; } TW_FRAME;
typedef struct { TW_FRAME Frame; uint32_t DocumentNumber, PageNumber, FrameNumber; } TW_IMAGELAYOUT;
typedef struct {
    TW_FIX32 XResolution, YResolution; int32_t ImageWidth, ImageLength; int16_t SamplesPerPixel;
    int16_t BitsPerSample[8]; int16_t BitsPerPixel; uint16_t Planar; int16_t PixelType; uint16_t Compression;
} TW_IMAGEINFO;
typedef void *(*MemAllocate)(uint32_t);
typedef void (*MemFree)(void *);
typedef void *(*MemLock)(void *);
typedef void (*MemUnlock)(void *);
typedef struct {
    uint32_t Size; void *DSM_Entry; MemAllocate DSM_MemAllocate; MemFree DSM_MemFree;
    MemLock DSM_MemLock; MemUnlock DSM_MemUnlock;
} TW_ENTRYPOINT;
#pragma pack(pop)

enum { DG_CONTROL = 1, DG_IMAGE = 2 };
enum {
    DAT_CAPABILITY = 1, DAT_EVENT = 2, DAT_IDENTITY = 3, DAT_PARENT = 4, DAT_PENDINGXFERS = 5, DAT_STATUS = 8,
    DAT_USERINTERFACE = 9, DAT_ENTRYPOINT = 0x0403, DAT_IMAGEINFO = 0x0101, DAT_IMAGELAYOUT = 0x0102,
    DAT_IMAGENATIVEXFER = 0x0104
};
enum {
    MSG_NULL = 0, MSG_GET = 1, MSG_GETCURRENT = 2, MSG_GETDEFAULT = 3, MSG_GETFIRST = 4, MSG_GETNEXT = 5,
    MSG_SET = 6, MSG_RESET = 7, MSG_QUERYSUPPORT = 8, MSG_XFERREADY = 0x0101, MSG_CLOSEDSOK = 0x0103,
    MSG_OPENDSM = 0x0301, MSG_CLOSEDSM = 0x0302, MSG_OPENDS = 0x0401, MSG_CLOSEDS = 0x0402, MSG_USERSELECT = 0x0403,
    MSG_DISABLEDS = 0x0501, MSG_ENABLEDS = 0x0502, MSG_ENABLEDSUIONLY = 0x0503, MSG_PROCESSEVENT = 0x0601,
    MSG_ENDXFER = 0x0701
};
enum { TWRC_SUCCESS = 0, TWRC_FAILURE = 1, TWRC_DSEVENT = 4, TWRC_NOTDSEVENT = 5, TWRC_XFERDONE = 6, TWRC_ENDOFLIST = 7 };
enum {
    TWCC_SUCCESS = 0, TWCC_LOWMEMORY = 2, TWCC_NODS = 3, TWCC_BADPROTOCOL = 9, TWCC_BADVALUE = 10,
    TWCC_SEQERROR = 11, TWCC_BADDEST = 12, TWCC_CAPUNSUPPORTED = 13, TWCC_CAPBADOPERATION = 14
};
enum { TWON_ARRAY = 3, TWON_ENUMERATION = 4, TWON_ONEVALUE = 5, TWON_RANGE = 6 };
enum { TWTY_INT16 = 1, TWTY_INT32 = 2, TWTY_UINT16 = 4, TWTY_UINT32 = 5, TWTY_BOOL = 6, TWTY_FIX32 = 7 };
enum {
    CAP_XFERCOUNT = 0x0001, ICAP_PIXELTYPE = 0x0101, ICAP_UNITS = 0x0102, ICAP_XFERMECH = 0x0103,
    CAP_FEEDERENABLED = 0x1002, CAP_FEEDERLOADED = 0x1003, CAP_SUPPORTEDCAPS = 0x1005, CAP_AUTOFEED = 0x1007,
    CAP_INDICATORS = 0x100b, CAP_PAPERDETECTABLE = 0x100d, CAP_DUPLEXENABLED = 0x1013,
    ICAP_XRESOLUTION = 0x1118, ICAP_YRESOLUTION = 0x1119, ICAP_SUPPORTEDSIZES = 0x1122
};
enum { TWPT_BW = 0, TWPT_GRAY = 1, TWPT_RGB = 2 };
enum { TWSS_NONE = 0, TWSS_A4 = 1, TWSS_USLETTER = 3 };

/* One negotiable capability: a list of allowed values (one for a fixed value), current and default. */
typedef struct {
    uint16_t cap, type; int readonly; int count; int32_t values[8]; int32_t current, deflt;
} CAPDEF;

static CAPDEF caps[] = {
    { CAP_XFERCOUNT, TWTY_INT16, 0, 0, {0}, -1, -1 },          /* any count: -1 or 1..n */
    { ICAP_PIXELTYPE, TWTY_UINT16, 0, 3, {TWPT_BW, TWPT_GRAY, TWPT_RGB}, TWPT_BW, TWPT_BW },
    { ICAP_UNITS, TWTY_UINT16, 0, 1, {0}, 0, 0 },              /* inches only */
    { ICAP_XFERMECH, TWTY_UINT16, 0, 1, {0}, 0, 0 },           /* native transfer only */
    { CAP_FEEDERENABLED, TWTY_BOOL, 0, 2, {0, 1}, 1, 1 },
    { CAP_FEEDERLOADED, TWTY_BOOL, 1, 1, {1}, 1, 1 },
    { CAP_AUTOFEED, TWTY_BOOL, 0, 2, {0, 1}, 1, 1 },
    { CAP_INDICATORS, TWTY_BOOL, 0, 2, {0, 1}, 0, 0 },
    { CAP_PAPERDETECTABLE, TWTY_BOOL, 1, 1, {0}, 0, 0 },
    { CAP_DUPLEXENABLED, TWTY_BOOL, 0, 1, {0}, 0, 0 },
    { ICAP_XRESOLUTION, TWTY_FIX32, 0, 6, {75, 100, 150, 200, 300, 600}, 100, 100 },
    { ICAP_YRESOLUTION, TWTY_FIX32, 0, 6, {75, 100, 150, 200, 300, 600}, 100, 100 },
    { ICAP_SUPPORTEDSIZES, TWTY_UINT16, 0, 3, {TWSS_NONE, TWSS_A4, TWSS_USLETTER}, TWSS_USLETTER, TWSS_USLETTER },
};
#define NCAPS ((int)(sizeof(caps) / sizeof(caps[0])))

/* Manager state 1..3, source state 4..7 (TWAIN states); the frame is in hundredths of an inch. */
static int dsm_state = 1, ds_state = 0, pending = 0, ready_sent = 0, closeok = 0;
static uint16_t dsm_cc = TWCC_SUCCESS, ds_cc = TWCC_SUCCESS;
static int frame_l = 0, frame_t = 0, frame_r = 850, frame_b = 1100;
static uint32_t ds_id = 0, next_id = 1;

static void *mem_alloc(uint32_t size) { return calloc(1, size ? size : 1); }
static void mem_free(void *h) { free(h); }
static void *mem_lock(void *h) { return h; }
static void mem_unlock(void *h) { (void)h; }

static void fill_identity(TW_IDENTITY *id)
{
    memset(id, 0, sizeof(*id));
    id->Id = ds_id;
    id->Version.MajorNum = 1; id->Version.Language = 13; id->Version.Country = 1;
    strcpy(id->Version.Info, "stand-in");
    id->ProtocolMajor = 2; id->ProtocolMinor = 3; id->SupportedGroups = DG_CONTROL | DG_IMAGE;
    strcpy(id->Manufacturer, "CyraNia stand-in");
    strcpy(id->ProductFamily, "Blank");
    strcpy(id->ProductName, "CyraNia Blank Scanner");
}

static CAPDEF *find_cap(uint16_t cap)
{
    for (int i = 0; i < NCAPS; i++)
        if (caps[i].cap == cap) return &caps[i];
    return NULL;
}

static uint32_t to_item(uint16_t type, int32_t v)
{
    if (type == TWTY_FIX32) { TW_FIX32 f = { (int16_t)v, 0 }; uint32_t u; memcpy(&u, &f, 4); return u; }
    return (uint32_t)v;
}

static int32_t from_item(uint16_t type, const void *p)
{
    switch (type) {
    case TWTY_INT16: { int16_t v; memcpy(&v, p, 2); return v; }
    case TWTY_UINT16: case TWTY_BOOL: { uint16_t v; memcpy(&v, p, 2); return v; }
    case TWTY_FIX32: { TW_FIX32 f; memcpy(&f, p, 4); return f.Whole + (f.Frac >= 0x8000 ? 1 : 0); }
    default: { int32_t v; memcpy(&v, p, 4); return v; }
    }
}

static int item_size(uint16_t type) { return (type == TWTY_INT16 || type == TWTY_UINT16 || type == TWTY_BOOL) ? 2 : 4; }

static int allowed(CAPDEF *c, int32_t v)
{
    if (c->cap == CAP_XFERCOUNT) return v == -1 || v > 0;
    for (int i = 0; i < c->count; i++)
        if (c->values[i] == v) return 1;
    return 0;
}

/* Page sizes in hundredths of an inch. */
static void size_frame(int32_t size)
{
    frame_l = frame_t = 0;
    if (size == TWSS_A4) { frame_r = 827; frame_b = 1169; }
    else { frame_r = 850; frame_b = 1100; }
}

static uint16_t cap_get(TW_CAPABILITY *cap, uint16_t msg)
{
    CAPDEF *c = find_cap(cap->Cap);
    if (!c) return TWCC_CAPUNSUPPORTED;
    int32_t value = msg == MSG_GETDEFAULT ? c->deflt : c->current;
    if (msg == MSG_QUERYSUPPORT) {
        TW_ONEVALUE *one = mem_alloc(sizeof(TW_ONEVALUE));
        one->ItemType = TWTY_INT32; one->Item = c->readonly ? 0x0001 | 0x0002 | 0x0004 : 0x0001 | 0x0002 | 0x0004 | 0x0008 | 0x0010;
        cap->ConType = TWON_ONEVALUE; cap->hContainer = one;
        return TWCC_SUCCESS;
    }
    if (msg == MSG_GET && c->count >= 1) {
        int n = c->count, size = item_size(c->type);
        TW_ENUMERATION *e = mem_alloc(sizeof(TW_ENUMERATION) + n * size);
        e->ItemType = c->type; e->NumItems = n; e->CurrentIndex = 0; e->DefaultIndex = 0;
        for (int i = 0; i < n; i++) {
            uint32_t item = to_item(c->type, c->values[i]);
            memcpy(e->ItemList + i * size, &item, size);
            if (c->values[i] == c->current) e->CurrentIndex = i;
            if (c->values[i] == c->deflt) e->DefaultIndex = i;
        }
        cap->ConType = TWON_ENUMERATION; cap->hContainer = e;
        return TWCC_SUCCESS;
    }
    TW_ONEVALUE *one = mem_alloc(sizeof(TW_ONEVALUE));
    one->ItemType = c->type; one->Item = to_item(c->type, value);
    cap->ConType = TWON_ONEVALUE; cap->hContainer = one;
    return TWCC_SUCCESS;
}

static uint16_t cap_set(TW_CAPABILITY *cap, uint16_t msg)
{
    CAPDEF *c = find_cap(cap->Cap);
    if (!c) return TWCC_CAPUNSUPPORTED;
    if (c->readonly) return TWCC_CAPBADOPERATION;
    if (ds_state != 4) return TWCC_SEQERROR;
    int32_t value = c->deflt;
    if (msg == MSG_SET) {
        if (!cap->hContainer) return TWCC_BADVALUE;
        const uint8_t *p = mem_lock(cap->hContainer);
        uint16_t type; memcpy(&type, p, 2);
        if (cap->ConType == TWON_ONEVALUE) value = from_item(type, p + 2);
        else if (cap->ConType == TWON_ENUMERATION) {
            const TW_ENUMERATION *e = (const TW_ENUMERATION *)p;
            if (e->CurrentIndex >= e->NumItems) return TWCC_BADVALUE;
            value = from_item(type, e->ItemList + e->CurrentIndex * item_size(type));
        } else return TWCC_BADVALUE;
        if (!allowed(c, value)) return TWCC_BADVALUE;
    }
    c->current = value;
    if (c->cap == ICAP_SUPPORTEDSIZES) size_frame(value);
    return TWCC_SUCCESS;
}

static int32_t current(uint16_t cap) { return find_cap(cap)->current; }

static int page_bits(void)
{
    int32_t t = current(ICAP_PIXELTYPE);
    return t == TWPT_RGB ? 24 : t == TWPT_GRAY ? 8 : 1;
}

static void image_info(TW_IMAGEINFO *info)
{
    int32_t xres = current(ICAP_XRESOLUTION), yres = current(ICAP_YRESOLUTION), bits = page_bits();
    memset(info, 0, sizeof(*info));
    info->XResolution.Whole = (int16_t)xres; info->YResolution.Whole = (int16_t)yres;
    info->ImageWidth = (frame_r - frame_l) * xres / 100;
    info->ImageLength = (frame_b - frame_t) * yres / 100;
    info->SamplesPerPixel = bits == 24 ? 3 : 1;
    for (int i = 0; i < info->SamplesPerPixel; i++) info->BitsPerSample[i] = bits == 24 ? 8 : bits;
    info->BitsPerPixel = bits; info->PixelType = (int16_t)current(ICAP_PIXELTYPE);
}

/* A bottom-up DIB: BITMAPINFOHEADER, palette for 1 and 8 bits, white pixels. */
static void *blank_page(void)
{
    TW_IMAGEINFO info; image_info(&info);
    int bits = info.BitsPerPixel, colors = bits == 24 ? 0 : 1 << bits;
    uint32_t stride = ((uint32_t)info.ImageWidth * bits + 31) / 32 * 4;
    uint32_t size = stride * (uint32_t)info.ImageLength;
    uint8_t *dib = mem_alloc(40 + colors * 4 + size);
    if (!dib) return NULL;
    int32_t h[10] = { 40, info.ImageWidth, info.ImageLength, 0, 0, (int32_t)size,
                      (int32_t)(info.XResolution.Whole * 3937 / 100), (int32_t)(info.YResolution.Whole * 3937 / 100), colors, colors };
    uint16_t planes = 1, bitcount = (uint16_t)bits;
    memcpy(dib, h, 12); memcpy(dib + 12, &planes, 2); memcpy(dib + 14, &bitcount, 2); memcpy(dib + 16, h + 4, 24);
    for (int i = 0; i < colors; i++) {
        uint8_t g = (uint8_t)(i * 255 / (colors - 1));
        uint8_t quad[4] = { g, g, g, 0 };
        memcpy(dib + 40 + i * 4, quad, 4);
    }
    memset(dib + 40 + colors * 4, 0xFF, size);
    return dib;
}

static uint16_t to_source(TW_IDENTITY *dest, uint32_t dg, uint16_t dat, uint16_t msg, void *data, uint16_t *rc)
{
    if (!ds_state || dest->Id != ds_id) return TWCC_BADDEST;
    if (dg == DG_CONTROL && dat == DAT_CAPABILITY) {
        if (msg == MSG_SET || msg == MSG_RESET) return cap_set(data, msg);
        if (msg == MSG_GET || msg == MSG_GETCURRENT || msg == MSG_GETDEFAULT || msg == MSG_QUERYSUPPORT)
            return cap_get(data, msg);
        return TWCC_BADPROTOCOL;
    }
    if (dg == DG_CONTROL && dat == DAT_USERINTERFACE) {
        if (msg == MSG_ENABLEDS && ds_state == 4) {
            int32_t count = current(CAP_XFERCOUNT);
            pending = count > 0 ? count : 1; ready_sent = 0; ds_state = 5; return TWCC_SUCCESS;
        }
        if (msg == MSG_ENABLEDSUIONLY && ds_state == 4) { closeok = 1; ds_state = 5; pending = 0; return TWCC_SUCCESS; }
        if (msg == MSG_DISABLEDS && ds_state == 5) { ds_state = 4; return TWCC_SUCCESS; }
        return TWCC_SEQERROR;
    }
    if (dg == DG_CONTROL && dat == DAT_EVENT && msg == MSG_PROCESSEVENT) {
        TW_EVENT *ev = data;
        ev->TWMessage = MSG_NULL;
        if (ds_state == 5 && closeok) { closeok = 0; ev->TWMessage = MSG_CLOSEDSOK; *rc = TWRC_DSEVENT; }
        else if (ds_state == 5 && pending && !ready_sent) { ready_sent = 1; ds_state = 6; ev->TWMessage = MSG_XFERREADY; *rc = TWRC_DSEVENT; }
        else *rc = TWRC_NOTDSEVENT;
        return TWCC_SUCCESS;
    }
    if (dg == DG_CONTROL && dat == DAT_PENDINGXFERS) {
        TW_PENDINGXFERS *px = data;
        if (msg == MSG_GET) { px->Count = (uint16_t)pending; return TWCC_SUCCESS; }
        if (msg == MSG_ENDXFER && (ds_state == 6 || ds_state == 7)) {
            if (pending > 0) pending--;
            px->Count = (uint16_t)pending; ds_state = pending ? 6 : 5; return TWCC_SUCCESS;
        }
        if (msg == MSG_RESET && ds_state == 6) { pending = 0; px->Count = 0; ds_state = 5; return TWCC_SUCCESS; }
        return msg == MSG_ENDXFER || msg == MSG_RESET ? TWCC_SEQERROR : TWCC_BADPROTOCOL;
    }
    if (dg == DG_IMAGE && dat == DAT_IMAGEINFO && msg == MSG_GET) {
        if (ds_state != 6) return TWCC_SEQERROR;
        image_info(data); return TWCC_SUCCESS;
    }
    if (dg == DG_IMAGE && dat == DAT_IMAGELAYOUT) {
        TW_IMAGELAYOUT *lay = data;
        if (msg == MSG_SET) {
            if (ds_state != 4) return TWCC_SEQERROR;
            int l = lay->Frame.Left.Whole * 100 + lay->Frame.Left.Frac * 100 / 65536;
            int t = lay->Frame.Top.Whole * 100 + lay->Frame.Top.Frac * 100 / 65536;
            int r = lay->Frame.Right.Whole * 100 + lay->Frame.Right.Frac * 100 / 65536;
            int b = lay->Frame.Bottom.Whole * 100 + lay->Frame.Bottom.Frac * 100 / 65536;
            if (l < 0 || t < 0 || r <= l || b <= t || r > 850 || b > 1169) return TWCC_BADVALUE;
            frame_l = l; frame_t = t; frame_r = r; frame_b = b;
            find_cap(ICAP_SUPPORTEDSIZES)->current = TWSS_NONE;
            return TWCC_SUCCESS;
        }
        if (msg == MSG_RESET) size_frame(find_cap(ICAP_SUPPORTEDSIZES)->current = TWSS_USLETTER);
        else if (msg != MSG_GET && msg != MSG_GETCURRENT && msg != MSG_GETDEFAULT) return TWCC_BADPROTOCOL;
        int f[4] = { frame_l, frame_t, frame_r, frame_b };
        TW_FIX32 *edge = &lay->Frame.Left;
        for (int i = 0; i < 4; i++) { edge[i].Whole = (int16_t)(f[i] / 100); edge[i].Frac = (uint16_t)(f[i] % 100 * 65536 / 100); }
        lay->DocumentNumber = lay->PageNumber = lay->FrameNumber = 1;
        return TWCC_SUCCESS;
    }
    if (dg == DG_IMAGE && dat == DAT_IMAGENATIVEXFER && msg == MSG_GET) {
        if (ds_state != 6) return TWCC_SEQERROR;
        void *dib = blank_page();
        if (!dib) return TWCC_LOWMEMORY;
        *(void **)data = dib; ds_state = 7; *rc = TWRC_XFERDONE;
        return TWCC_SUCCESS;
    }
    return TWCC_BADPROTOCOL;
}

static uint16_t to_manager(TW_IDENTITY *origin, uint16_t dat, uint16_t msg, void *data, uint16_t *rc)
{
    if (dat == DAT_PARENT && msg == MSG_OPENDSM) {
        if (dsm_state != 1) return TWCC_SEQERROR;
        if (!origin->Id) origin->Id = next_id++;
        dsm_state = 3; return TWCC_SUCCESS;
    }
    if (dat == DAT_PARENT && msg == MSG_CLOSEDSM) {
        if (dsm_state != 3 || ds_state) return TWCC_SEQERROR;
        dsm_state = 1; return TWCC_SUCCESS;
    }
    if (dsm_state != 3) return TWCC_SEQERROR;
    if (dat == DAT_ENTRYPOINT && msg == MSG_GET) {
        TW_ENTRYPOINT *ep = data;
        ep->DSM_Entry = NULL; ep->DSM_MemAllocate = mem_alloc; ep->DSM_MemFree = mem_free;
        ep->DSM_MemLock = mem_lock; ep->DSM_MemUnlock = mem_unlock;
        return TWCC_SUCCESS;
    }
    if (dat != DAT_IDENTITY) return TWCC_BADPROTOCOL;
    TW_IDENTITY *id = data;
    switch (msg) {
    case MSG_GETDEFAULT: case MSG_GETFIRST: case MSG_USERSELECT:
        fill_identity(id); return TWCC_SUCCESS;
    case MSG_GETNEXT:
        *rc = TWRC_ENDOFLIST; return TWCC_SUCCESS;
    case MSG_OPENDS:
        if (ds_state) return TWCC_SEQERROR;
        if (id->ProductName[0] && strcmp(id->ProductName, "CyraNia Blank Scanner")) return TWCC_NODS;
        ds_id = 0x1000 + next_id++; fill_identity(id);
        for (int i = 0; i < NCAPS; i++) caps[i].current = caps[i].deflt;
        size_frame(TWSS_USLETTER);
        ds_state = 4; ds_cc = TWCC_SUCCESS; return TWCC_SUCCESS;
    case MSG_CLOSEDS:
        if (ds_state != 4 || id->Id != ds_id) return TWCC_SEQERROR;
        ds_state = 0; return TWCC_SUCCESS;
    }
    return TWCC_BADPROTOCOL;
}

uint16_t DSM_Entry(TW_IDENTITY *origin, TW_IDENTITY *dest, uint32_t dg, uint16_t dat, uint16_t msg, void *data)
{
    uint16_t rc = TWRC_SUCCESS, cc;
    if (!origin) return TWRC_FAILURE;
    if (dg == DG_CONTROL && dat == DAT_STATUS && msg == MSG_GET) {
        TW_STATUS *st = data;
        st->ConditionCode = dest ? ds_cc : dsm_cc; st->Data = 0;
        if (dest) ds_cc = TWCC_SUCCESS; else dsm_cc = TWCC_SUCCESS;
        return TWRC_SUCCESS;
    }
    if (dest) { cc = to_source(dest, dg, dat, msg, data, &rc); if (cc != TWCC_BADDEST) ds_cc = cc; else dsm_cc = cc; }
    else dsm_cc = cc = to_manager(origin, dat, msg, data, &rc);
    return cc == TWCC_SUCCESS ? rc : TWRC_FAILURE;
}
