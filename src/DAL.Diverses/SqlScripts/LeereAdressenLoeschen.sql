/* Leere Adressen loeschen: Name und Anschrift ohne Inhalt; die Adresse mit der leeren ID bleibt. */
DELETE FROM $ADRESSEN$
WHERE COALESCE(Matchcode, '') = '' AND COALESCE(Titel, '') = '' AND COALESCE(Anrede, '') = ''
	AND COALESCE(Zuname, '') = '' AND COALESCE(Vorname, '') = '' AND COALESCE(Name2, '') = '' AND COALESCE(Name3, '') = ''
	AND COALESCE(Strasse, '') = '' AND COALESCE(Land, '') = '' AND COALESCE(PLZ, '') = '' AND COALESCE(Ort, '') = ''
	AND ID <> '00000000-0000-0000-0000-000000000000'
