/* Stand-in für die Windows-API der Profildateien (kernel32: GetPrivateProfileString, WritePrivateProfileString)
 * für Mono unter Linux, eingebunden über <dllmap dll="i:kernel32" target="libkernel32stub.so"/>.
 * Abschnitte und Schlüssel ohne Groß-/Kleinschreibung, fehlender Schlüssel liefert den Vorgabewert,
 * eine fehlende Datei wird beim Schreiben angelegt; Rückgabe = Länge des kopierten Werts. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

/* Windows-Pfad (\) auf Linux-Pfad abbilden */
static char *pfad(const char *datei)
{
    char *p = strdup(datei), *c;
    for (c = p; *c; c++)
        if (*c == '\\') *c = '/';
    return p;
}

/* ganze Datei lesen; NULL wenn es sie nicht gibt */
static char *lesen(const char *datei)
{
    char *p = pfad(datei), *inhalt;
    FILE *f = fopen(p, "rb");
    long n;
    free(p);
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    fseek(f, 0, SEEK_SET);
    inhalt = malloc(n + 1);
    n = (long)fread(inhalt, 1, n, f);
    inhalt[n] = 0;
    fclose(f);
    return inhalt;
}

/* Leerzeichen, Tabs und \r an beiden Enden abschneiden (in place) */
static char *trim(char *s)
{
    char *e;
    while (*s == ' ' || *s == '\t') s++;
    e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r')) *--e = 0;
    return s;
}

static const char *links(const char *s)
{
    while (*s == ' ' || *s == '\t') s++;
    return s;
}

/* Zeile "[name]" ist der Abschnitt "section"? */
static int ist_abschnitt(const char *zeile, const char *section)
{
    size_t n = strlen(section);
    zeile = links(zeile);
    return zeile[0] == '[' && strncasecmp(zeile + 1, section, n) == 0 && zeile[n + 1] == ']';
}

/* Zeile "key = wert" gehört zum Schlüssel "key"? */
static int ist_schluessel(const char *zeile, const char *key)
{
    const char *gleich = strchr(zeile = links(zeile), '='), *e = gleich;
    if (!gleich || zeile[0] == '[') return 0;
    while (e > zeile && (e[-1] == ' ' || e[-1] == '\t')) e--;
    return (size_t)(e - zeile) == strlen(key) && strncasecmp(zeile, key, e - zeile) == 0;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *retVal, int size, const char *filePath)
{
    char *inhalt = filePath ? lesen(filePath) : NULL, *zeile, *rest, *wert = NULL;
    int im_abschnitt = 0, n;
    if (inhalt && section && key)
        for (zeile = strtok_r(inhalt, "\n", &rest); zeile && !wert; zeile = strtok_r(NULL, "\n", &rest))
        {
            if (links(zeile)[0] == '[') im_abschnitt = ist_abschnitt(zeile, section);
            else if (im_abschnitt && ist_schluessel(zeile, key)) wert = trim(strchr(zeile, '=') + 1);
        }
    if (!wert)
    {
        free(inhalt);
        wert = inhalt = strdup(def ? def : "");
        wert = trim(wert);
    }
    else if (strlen(wert) >= 2 && (wert[0] == '"' || wert[0] == '\'') && wert[strlen(wert) - 1] == wert[0])
    {
        wert[strlen(wert) - 1] = 0;
        wert++;
    }
    n = (int)strlen(wert);
    if (n > size - 1) n = size > 0 ? size - 1 : 0;
    if (size > 0)
    {
        memcpy(retVal, wert, n);
        retVal[n] = 0;
    }
    free(inhalt);
    return n;
}

/* Schreibt key=val in den Abschnitt (Zeilen mit \r\n); val NULL löscht den Schlüssel, key NULL den Abschnitt */
int WritePrivateProfileString(const char *section, const char *key, const char *val, const char *filePath)
{
    char *inhalt, *p, **zeilen, *neu = NULL, *kopf = NULL;
    int n = 0, i, s = -1, e, k = -1, ende;
    FILE *f;
    if (!section || !filePath) return 0;
    inhalt = lesen(filePath);
    if (!inhalt) inhalt = strdup("");
    zeilen = malloc((strlen(inhalt) + 3) * sizeof(char *));
    for (p = inhalt; *p; n++)
    {
        zeilen[n] = p;
        p += strcspn(p, "\n");
        if (*p) *p++ = 0;
        if (*zeilen[n] && zeilen[n][strlen(zeilen[n]) - 1] == '\r') zeilen[n][strlen(zeilen[n]) - 1] = 0;
    }
    for (i = 0; i < n && s < 0; i++)
        if (ist_abschnitt(zeilen[i], section)) s = i;
    if (key && val)
    {
        neu = malloc(strlen(key) + strlen(val) + 2);
        sprintf(neu, "%s=%s", key, val);
    }
    if (s < 0)
    {
        if (neu)
        {
            kopf = malloc(strlen(section) + 3);
            sprintf(kopf, "[%s]", section);
            zeilen[n++] = kopf;
            zeilen[n++] = neu;
        }
    }
    else
    {
        for (e = s + 1; e < n && links(zeilen[e])[0] != '['; e++)
            if (key && k < 0 && ist_schluessel(zeilen[e], key)) k = e;
        if (!key) { memmove(zeilen + s, zeilen + e, (n - e) * sizeof(char *)); n -= e - s; }
        else if (k >= 0 && !val) { memmove(zeilen + k, zeilen + k + 1, (n - k - 1) * sizeof(char *)); n--; }
        else if (k >= 0) /* Wert ersetzen, der Schlüssel behält seine Schreibweise */
        {
            const char *z = links(zeilen[k]);
            int l = (int)strcspn(z, "=");
            while (l > 0 && (z[l - 1] == ' ' || z[l - 1] == '\t')) l--;
            free(neu);
            neu = malloc(l + strlen(val) + 2);
            sprintf(neu, "%.*s=%s", l, z, val);
            zeilen[k] = neu;
        }
        else if (neu) /* neuer Schlüssel hinter der letzten nicht leeren Zeile des Abschnitts */
        {
            for (ende = e; ende > s + 1 && !*links(zeilen[ende - 1]); ende--) ;
            memmove(zeilen + ende + 1, zeilen + ende, (n - ende) * sizeof(char *));
            zeilen[ende] = neu;
            n++;
        }
    }
    p = pfad(filePath);
    f = fopen(p, "wb");
    free(p);
    if (f)
        for (i = 0; i < n; i++)
            fprintf(f, "%s\r\n", zeilen[i]);
    free(inhalt);
    free(zeilen);
    free(neu);
    free(kopf);
    return f ? fclose(f) == 0 : 0;
}
